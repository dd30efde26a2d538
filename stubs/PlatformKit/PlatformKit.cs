// Stand-in for the platform kit (HEPlatform, HEGameKit, HEGspKit, HEShareKit): dialogs, sharing, screen
// recording, local notifications, game centre, analytics and billing. No platform is reached: each call
// prints one line that starts with Class.Member and shows its arguments. A dialog keeps its callback
// until the host answers it; billing always answers unpaid, in the next frame.
using System;
using System.Runtime.CompilerServices;
using HEGamePlatformKit;
using UnityEngine;

[assembly: InternalsVisibleTo("Tests")]

namespace HEGamePlatformKit
{
    public delegate void DialogCallback(int selectedIndex);
}

public class HEGameLibEventArgs : EventArgs
{
    public HEGameLibEventArgs(string message)
    {
        Message = message;
    }

    public string Message { get; private set; }
}

public static class HEPlatform
{
    private static DialogCallback s_Dialog;

    internal static void Print(string member, params object[] args)
    {
        Console.WriteLine(member + " " + string.Join(" ", args));
    }

    public static void ShowDialog(DialogCallback callback, string title, string message, string cancel, string ok, string third)
    {
        Print("HEPlatform.ShowDialog", title, message, "[0] " + cancel, "[1] " + ok, string.IsNullOrEmpty(third) ? string.Empty : "[2] " + third);
        s_Dialog = callback;
    }

    // The host presses button index of the open dialog; false when none is open.
    public static bool AnswerDialog(int index)
    {
        DialogCallback callback = s_Dialog;
        s_Dialog = null;
        if (callback != null)
        {
            callback(index);
        }
        return callback != null;
    }

    public static void OpenAppWithIdentifier(string identifier, bool inApp)
    {
        Print("HEPlatform.OpenAppWithIdentifier", identifier, inApp);
    }

    public static void Share(string text, string imagePath, string url)
    {
        Print("HEPlatform.Share", text, imagePath, url);
    }

    public static void ShareWithScreenshot(string text, string url)
    {
        Print("HEPlatform.ShareWithScreenshot", text, url);
    }

    public static bool IsRecordingAvailable()
    {
        return true;
    }

    public static void StartRecording()
    {
        Print("HEPlatform.StartRecording");
    }

    public static void StopRecording()
    {
        Print("HEPlatform.StopRecording");
    }

    public static void DisplayRecordingContent()
    {
        Print("HEPlatform.DisplayRecordingContent");
    }

    public static SystemLanguage CurrentDeviceLanguage()
    {
        return Application.systemLanguage;
    }

    public static void ScheduleLocalNotification(string message, DateTime fireDate, bool repeatDay)
    {
        Print("HEPlatform.ScheduleLocalNotification", message, fireDate.ToString("yyyy-MM-dd HH:mm"), repeatDay);
    }

    public static void CancelAllLocalNotifications()
    {
        Print("HEPlatform.CancelAllLocalNotifications");
    }
}

public static class HEGameKit
{
    public static void ReportScore(long score, string leaderboardId)
    {
        HEPlatform.Print("HEGameKit.ReportScore", score, leaderboardId);
    }

    public static void ReportAchievement(string achievementId, float percent, bool showsBanner)
    {
        HEPlatform.Print("HEGameKit.ReportAchievement", achievementId, percent, showsBanner);
    }

    public static void ShowAchievements()
    {
        HEPlatform.Print("HEGameKit.ShowAchievements");
    }
}

public static class HEGspKit
{
    // Only a test sets this; the store otherwise answers unpaid.
    internal static bool s_AnswerPaid;

    public static EventHandler<HEGameLibEventArgs> PaymentComplete;

    public static void RequestPayment(string productId)
    {
        HEPlatform.Print("HEGspKit.RequestPayment", productId);
        // The store answers once its screen has closed, in the next frame.
        HEGameLibEventArgs answer = new HEGameLibEventArgs(productId + (s_AnswerPaid ? ",Success" : ",Failed"));
        PlayerLoop.s_Answers.Add(() =>
        {
            if (PaymentComplete != null)
            {
                PaymentComplete(null, answer);
            }
        });
    }

    public static void DC101(string category, string action, string values)
    {
        HEPlatform.Print("HEGspKit.DC101", category, action, values);
    }

    public static void DC5(int channel)
    {
        HEPlatform.Print("HEGspKit.DC5", channel);
    }
}

public static class HEShareKit
{
    public static void WXShareAppContent(string title, string description, string imagePath, string url)
    {
        HEPlatform.Print("HEShareKit.WXShareAppContent", title, description, imagePath, url);
    }

    public static void WXShareAppContent(string title, string description, string imagePath, string url, int scene)
    {
        HEPlatform.Print("HEShareKit.WXShareAppContent", title, description, imagePath, url, scene);
    }

    public static void WXShareImage(string imagePath, int scene)
    {
        HEPlatform.Print("HEShareKit.WXShareImage", imagePath, scene);
    }
}
