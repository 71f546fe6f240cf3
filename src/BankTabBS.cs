/*
 * Holds a currency type, an amount and a price for one bank tab.
 */
using UnityEngine;

public class BankTabBS : MonoBehaviour 
{
	public UserDataStorage.MoneyType _type;
	public float _count = 1;
	public float _cost = 0.99f;	
	void OnMouseDown()
	{
	}
}
