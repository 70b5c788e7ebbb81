using System;
using UnityEngine;

[System.Serializable]
public class Shop_Script : MonoBehaviour 
{

public static int[] PriceInCurrency_upgrades=new int[35];
public static int[] PriceInCurrency_utility=new int[1];
public static int[] PriceInCurrency_Worlds=new int[2];
public static int[] PriceInCurrency_costume=new int[16];
public static int[] PriceInCurrency_Hearts=new int[1];
public static string[] PriceInDollars=new String[6];
public static string currencySymbols=" ";
public static int initial_menu=0;

public virtual void update_tab_count ()
{
}

public virtual void PaidGameBonus ()
{
}

}
