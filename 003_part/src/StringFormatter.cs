/*
 * Divides by 1000 and appends M, so 2500 becomes "2.50M".
 */
using UnityEngine;


public class StringFormatter
{
    public static string formatMoney(int money){
        return (money / 1000f).ToString("0.00") + "M";
    }
}
