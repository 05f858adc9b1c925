// Stand-in for the rewarded video ad service: the host says whether a video is ready and how its
// viewing ends; a shown video is printed.
using System;

namespace Ads
{
    public enum ShowResult { Finished, Skipped, Failed }

    public static class AdService
    {
        public static bool Ready = true;
        public static ShowResult Outcome = ShowResult.Finished;

        public static bool IsReady(string placementId) { return Ready; }

        public static void Show(string placementId, Action<ShowResult> done)
        {
            StandIn.Engine.Trace("ad", "video " + placementId + " shown: " + Outcome);
            done(Outcome);
        }
    }
}
