/*
 * Uploads every stored crash report in one authenticated request and deletes the reports locally
 * only after the server replies without error.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// Functions for handling using crash logs.
/// </summary>
public static class CrashLogger {
    public static void ReportCrashes()
    {
        AuthWWW www = new AuthWWW (GameSettings.instance.definition.crashLogURL,
                                   GameSettings.instance.buildSettings.projectKey);

        System.Collections.Hashtable[] crashLogArray = new System.Collections.Hashtable[CrashReport.reports.Length];
        int logArrayIndex = 0;
        foreach (CrashReport crashReport in CrashReport.reports)
        {
            System.Collections.Hashtable crashReportHT = new System.Collections.Hashtable ();

            // HH is the 24-hour clock, so 2:05:09 PM is written as 14:05:09 after the date part.
            crashReportHT.Add("date_logged", crashReport.time.ToString ("yyyy-MM-dd HH:mm:ss"));

            crashReportHT.Add("content", crashReport.text);

            crashLogArray[logArrayIndex] = crashReportHT;
            logArrayIndex ++;
        }

        // With zero reports, no request is sent and nothing is removed.
        if (logArrayIndex > 0)
        {
            www.form.Add ("crash_logs", MiniJSON.jsonEncode(crashLogArray));
            www.form.Add ("cmd", "common.crashReport");

            www.Send (result => {
               if (result.error == null)
               {
                   // Because removal waits for success, a failed upload leaves the reports for the
                   // next call.
                   CrashReport.RemoveAll ();
               }
            });
        }
    }
}
