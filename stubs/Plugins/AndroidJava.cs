// Stand-in for Unity's Android Java bridge: there is no Java VM here, so every call answers a default value.

namespace UnityEngine
{
    public class AndroidJavaObject
    {
        public ReturnType Call<ReturnType>(string methodName, params object[] args) { return default; }
        public FieldType GetStatic<FieldType>(string fieldName) { return default; }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) { }
    }
}
