using System.Threading;
using Holoville.HOTween;
using UnityEngine;
using Xunit;

/// <summary>The effects that need only the engine — camera shake, effect lifetimes, clouds, FPS counter,
/// line drawing, flags facing the camera, tween up and hide.</summary>
public class EffectsTests : TestBase
{
    static T Make<T>(string name) where T : Component { return new GameObject(name).AddComponent<T>(); }

    [Fact]
    public void CameraShakeStartsAfterItsDelayAndStopShakeRestoresThePosition()
    {
        var shake = Make<CameraShake>("MainCamera");
        var origin = new Vector3(10, 20, 30);
        shake.transform.localPosition = origin;
        var info = Make<DomeInfoBS>("DomeInfo");
        Host.Step(0.02f);

        shake.StartShake();
        // Starting the shake turns off the DomeInfo object right away, before any movement.
        Assert.False(info.gameObject.active);
        Run(2.9f);
        Assert.Equal(origin, shake.transform.localPosition);
        // Nothing has moved at 2.9 s but has by 3.2 s, so the delay lies between the two. Only x
        // and z get an offset from 0 to amplitude; y stays put.
        Run(0.3f);
        var p = shake.transform.localPosition;
        Assert.NotEqual(origin, p);
        Assert.Equal(origin.y, p.y);
        Assert.InRange(p.x - origin.x, 0, shake.amplitude);
        Assert.InRange(p.z - origin.z, 0, shake.amplitude);

        shake.StopShake();
        Run(1);
        // One second after StopShake, the camera is back at the origin it had when the shake
        // started.
        Assert.Equal(origin, shake.transform.localPosition);
    }

    [Fact]
    public void EffectAnimationEndsItsObjectAfterItsLifeUnlessPaused()
    {
        var effect = Make<EffectAnimationBS>("Effect");
        Run(0.9f);
        Assert.True(effect.gameObject);
        Run(0.2f);
        // The effect is still there at 0.9 s and gone at 1.1 s, so its life ends between the two.
        Assert.False(effect.gameObject);
        // The component of a destroyed object compares equal to null through the engine's
        // overloaded ==.
        Assert.True(effect == null);

        var paused = Make<EffectAnimationBS>("Paused");
        // A static flag that stops the countdown for as long as it stays set.
        PauseBS.Pause = true;
        Run(1.5f);
        Assert.True(paused.gameObject);
    }

    [Fact]
    public void SimpleExplosionEndsAfterFourWallClockSeconds()
    {
        var explosion = Make<SimpleExplosion>("Explosion");
        // Ten seconds of frame time do not end it, because it counts real time.
        Run(10);
        Assert.True(explosion.gameObject);
        // Sleeping 5.05 s of real time passes the four-second life; the next step then ends the
        // object.
        Thread.Sleep(5050);
        Host.Step(0.02f);
        Assert.False(explosion.gameObject);
    }

    [Fact]
    public void CloudGeneratorSendsCloudsThatDriftAndEndPastTheirDeathDistance()
    {
        var atlas = Make<UIAtlas>("Atlas");
        foreach (var n in new[] { "cloud_1", "cloud_2", "cloud_3", "cloud_4" })
            atlas.spriteList.Add(new UIAtlas.Sprite { name = n, outer = new Rect(0, 0, 64, 32) });
        var cloud = new GameObject("Cloud");
        cloud.SetActive(false);
        cloud.AddComponent<UISprite>().atlas = atlas;
        cloud.AddComponent<CloudBS>();
        Host.Prefab("Cloud", cloud);
        var gen = Make<CloudGeneratorBS>("Clouds");
        gen.cloudPref = cloud;
        // Sending only every 100 s means the one cloud sent on activation is the only automatic
        // cloud during the test.
        gen.sendTime = 100;
        gen.maxYOffset = 5;
        gen.maxLifeDistance = 30;
        gen.transform.position = new Vector3(0, 100, 0);

        Run(0.5f);
        // The generator is inactive at this point and has sent nothing, so the reactivation below
        // triggers the first send.
        Assert.False(gen.gameObject.active);
        Assert.Equal(0, gen.transform.childCount);

        gen.gameObject.SetActiveRecursively(true);
        Run(0.04f);
        Assert.Equal(1, gen.transform.childCount);
        var sent = gen.transform.GetChild(0);
        Assert.InRange(sent.localPosition.y, -5, 5);
        // The cloud's local y stays within ±maxYOffset of 5.
        Assert.InRange(sent.localPosition.z, 50, 100);
        Assert.Equal(new Vector3(64, 32, 1), sent.localScale);
        Assert.StartsWith("clo", sent.GetComponent<UISprite>().spriteName);

        float x = sent.localPosition.x;
        Run(0.5f);
        // The cloud moves more than 4 units in half a second.
        Assert.True(sent.localPosition.x > x + 4);
        Run(3);
        // Past maxLifeDistance of 30 the cloud removes itself, leaving the generator with no
        // children.
        Assert.False(sent);
        Assert.Equal(0, gen.transform.childCount);

        // Clouds of every speed find their sprite.
        for (int i = 0; i < 20; i++) gen.SendMessage("SendCloud", null);
        Run(0.04f);
        Assert.Equal(20, gen.transform.childCount);
        Assert.All(gen.GetComponentsInChildren<UISprite>(), s => Assert.Equal(new Vector3(64, 32, 1), s.transform.localScale));
    }

    [Fact]
    public void FpsCounterShowsTheAverageRateEachHalfSecond()
    {
        Assert.Equal(-1, FPSCounter.GetFPS());
        var label = Make<UILabel>("FPS");
        label.gameObject.AddComponent<FPSCounter>();
        Run(0.3f);
        // Nothing is written before the first half second. GetFPS still reports the rate at once:
        // 1 / 0.02 = 50.
        Assert.Null(label.text);
        Assert.Equal(50, FPSCounter.GetFPS(), 2);

        Run(0.3f);
        Assert.Equal("50.00", label.text);
        // Steps of 0.025 s give 1 / 0.025 = 40 frames a second.
        Run(1, 0.025f);
        Assert.Equal("40.00", label.text);
    }

    [Fact]
    public void TweenUpAndHideMovesUpFadesAndDestroysTheObject()
    {
        var obj = new GameObject("Text");
        obj.AddComponent<Renderer>();
        obj.transform.position = new Vector3(1, 2, 3);
        AutoHideThing.TweenUpAndHide(obj, new Vector3(0, 10, 0), 1, 0.5f);
        Run(0.4f);
        // At 0.4 s the tween has not started yet, so position and alpha keep their start values.
        Assert.Equal(new Vector3(1, 2, 3), obj.transform.position);
        Assert.Equal(1, obj.renderer.material.color.a);

        Run(0.6f);
        Assert.InRange(obj.transform.position.y, 2.5f, 11.5f);
        Assert.InRange(obj.renderer.material.color.a, 0.21f, 0.99f);
        // The material is kept so its last alpha can still be read after the object is destroyed.
        var material = obj.renderer.material;
        Run(0.6f);
        Assert.False(obj);
        Assert.Equal(0.2f, material.color.a, 3);
    }

    [Fact]
    public void DrawLineDrawsTheLineTextureScaledAndRestoresTheGuiState()
    {
        Drawing.DrawLine(new Vector2(10, 10), new Vector2(110, 10), Color.red, 2);
        Assert.Contains("GUI.DrawTexture (x:10.00, y:10.00, width:1.00, height:1.00) at (10.0, 9.5, 0.0) RGBA(1.000, 0.000, 0.000, 1.000)", Host.Log);
        // DrawLine puts back the GUI matrix and colour it changed.
        Assert.Equal(Matrix4x4.identity, GUI.matrix);
        Assert.Equal(Color.white, GUI.color);

        var texture = Drawing.lineTex;
        Drawing.DrawLine(new Rect(0, 0, 30, 40));
        Assert.Same(texture, Drawing.lineTex);
        // Log entry 1 belongs to the second draw. With no colour given, that draw uses white, and
        // it reuses the texture that the first call made.
        Assert.EndsWith("RGBA(1.000, 1.000, 1.000, 1.000)", Host.Log[1]);
    }

    [Fact]
    public void GonfalonTurnsToFaceTheMainCamera()
    {
        var cam = Make<Camera>("MainCamera");
        cam.transform.position = new Vector3(0, 10, -10);
        var flag = Make<GonfalonBS>("Flag");
        flag.transform.position = new Vector3(5, 0, 0);
        Host.Step(0.02f);
        // From the flag at (5,0,0) to the camera at (0,10,-10), the direction is (-5,10,-10), so
        // forward must equal that vector normalised.
        Assert.True((flag.transform.forward - new Vector3(-5, 10, -10).normalized).magnitude < 1e-4f);

        cam.transform.position = new Vector3(5, 0, 20);
        Host.Step(0.02f);
        // The camera moves to (5,0,20), straight ahead along z, so the flag turns to face
        // Vector3.forward.
        Assert.True((flag.transform.forward - Vector3.forward).magnitude < 1e-4f);
    }
}
