// Android activity stand-in (behind AndroidJavaClass / AndroidJavaObject) and sign-in stand-in
// (behind Social). The activity answers as the real one does, by sending a message to the camera
// object that holds Service: payment unpaid, ad videos watched, no review and no code redeemed.
// Sign-in records the achievements reported and shows them as text.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class AndroidJavaObject
    {
        public T GetStatic<T>(string fieldName) where T : AndroidJavaObject, new() { return new T(); }

        public void Call(string methodName, params object[] args)
        {
            switch (methodName)
            {
                case "showToast":
                    Console.WriteLine("toast: " + args[0]);
                    return;
                case "gameExit":
                    Console.WriteLine("activity: gameExit");
                    Application.Quit();
                    return;
            }
            Console.WriteLine("activity: " + methodName + "(" + string.Join(", ", args) + ")");
            switch (methodName)
            {
                case "SDKPay": Answer("GetPayCallback", "false"); break;
                case "show_Inter_Video_Ad": Answer("GetVideoCallback", "true"); break;
                case "get_Show_Video_Button": Answer("GetValueOfVideoCallback", Environment.GetEnvironmentVariable("VIDEO_BUTTON") ?? "0"); break;
                case "get_Show_Cm_Button": Answer("GetValueOfCommentCallback", "0"); break;
                case "show_Cm_Dialog": Answer("GetCmCallback", "false"); break;
            }
        }

        private static void Answer(string method, string value)
        {
            Camera camera = Camera.main;
            if (camera != null) camera.gameObject.SendMessage(method, value);
        }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass() { }
        public AndroidJavaClass(string className) { }
    }

    public static class Social
    {
        public static readonly List<string> reported = new List<string>();

        public static void ReportProgress(string achievementID, double progress, Action<bool> callback)
        {
            reported.Add(achievementID);
            if (callback != null) callback(true);
        }

        public static void ShowAchievementsUI()
        {
            Console.WriteLine("achievements: " + (reported.Count == 0 ? "none" : string.Join(", ", reported.Distinct())));
        }
    }
}
