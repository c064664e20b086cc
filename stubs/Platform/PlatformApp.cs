// Stand-in for the phone platform / market app the game runs in: it prints each request, signs in and out, keeps one video ad ready, bills nothing and gives the device's country (PLATFORM_COUNTRY, default US).
using System;
using Consts;
using UnityEngine;

public static class PlatformApp
{
    static bool _adReady;

    /// <summary>
    /// The game starts its link: a new session with no ad loaded, and the nation is told.
    /// </summary>
    public static void Connect()
    {
        _adReady = false;
        Answer(RECVTYPE.NATION, Environment.GetEnvironmentVariable("PLATFORM_COUNTRY") ?? "US");
    }

    public static void Send(SENDTYPE type, string data)
    {
        Debug.Log("Platform " + type + " " + data);
        switch (type)
        {
            case SENDTYPE.LOGIN:
                Answer(RECVTYPE.LOGIN, "");
                break;
            case SENDTYPE.LOGOUT:
                Answer(RECVTYPE.LOGOUT, "");
                break;
            case SENDTYPE.INAPP_PURCHASE:
                Answer(RECVTYPE.INAPP_PURCHASE, "unpaid");
                break;
            case SENDTYPE.REWARDAD:
                if (_adReady)
                {
                    _adReady = false;
                    Answer(RECVTYPE.ADS_REWARD, "");
                }
                break;
        }
        // Any ad request gets the ad service loading a video; it reports when one is ready.
        if (!_adReady && type >= SENDTYPE.SHOWMIDAD && type <= SENDTYPE.REWARDAD)
        {
            _adReady = true;
            Answer(RECVTYPE.ADS_READY, "");
        }
    }

    static void Answer(RECVTYPE type, string data)
    {
        GameObject.Find("_Managers/AdaptManager").SendMessage("RecvMessage", (int)type + "|" + data);
    }
}
