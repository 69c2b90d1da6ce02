/*
 * Builds each server endpoint URL again on every property read, so a change to either environment
 * variable takes effect on the next read. Each property passes its endpoint name to url. url
 * chooses the base address, makes sure it ends in one slash, then appends the name and a '?' so
 * that query parameters can be added straight after it.
 */
using System;

namespace HttpDelegate
{
    /// <summary>
    /// 服务器地址 取自环境变量GAME_SERVER_URL 没有时为本机的GAME_SERVER_PORT端口
    /// </summary>
    public static class MySrvicesUrl
    {
        static string url(string name)
        {
            string s = Environment.GetEnvironmentVariable("GAME_SERVER_URL");
            if (string.IsNullOrEmpty(s)) s = "http://127.0.0.1:" + (Environment.GetEnvironmentVariable("GAME_SERVER_PORT") ?? "8130") + "/";
            return (s.EndsWith("/") ? s : s + "/") + name + "?";
        }

        public static string mRegisterUrl => url("Register");
        public static string mSeverTimeUrl => url("SeverTime");
        public static string mCsUrl => url("Cs");
        public static string mUploading => url("Uploading");
        public static string mOneselfGkMsg => url("OneselfGkMsg");
        public static string mOneselfWorldTop => url("OneselfWorldTop");
        public static string mWorldTop => url("WorldTop");
        public static string mQurGkTop => url("QurGkTop");
        public static string mUpName => url("UpName");
        public static string mQurMailUrl => url("QurMail");
        public static string mDeleMailUrl => url("DeleMail");
        public static string mReceiveMailUrl => url("ReceiveMail");
        public static string mAllReceiveUrl => url("AllReceive");
        public static string mDeleAllMailUrl => url("DeleAllMail");
        public static string mCdkUrl => url("Cdk");
        public static string mLuckyAwardUrl => url("LuckyAward");
        public static string mAwardMsgUrl => url("AwardMsg");
        public static string mActivityTimeUrl => url("ActivityTime");
        public static string mActivityMsgUrl => url("ActivityMsg");
        public static string mQueryFeedbackUrl => url("QueryFeedback");
        public static string mCreationFeedbackUrl => url("CreationFeedback");
        public static string mQueryInvitionUrl => url("QueryInvition");
        public static string mUpdateInvitionUrl => url("UpdateInvition");
        public static string mFileVersionsUrl => url("FileVersions");
        public static string mVersionsUrl => url("Versions");
        public static string mSyncDataUrl => url("SyncData");
        public static string mNoticeUrl => url("Notice");
        public static string mVerUrl => url("Ver");
        public static string mDownLoadUrl => url("DownLoad");
    }
}
