// Stand-in for the Twitter share SDK: nothing leaves the device; every post is logged and reported as made
using UnityEngine;

public static class SNS
{
    public static bool Post(string ment, Texture2D tex)
    {
        Debug.Log("SNS: " + ment);
        return true;
    }
}
