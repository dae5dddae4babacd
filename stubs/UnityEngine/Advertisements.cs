// A plain stand-in for Unity's ad service, not the service: no ad network is reachable here.
using System;

namespace UnityEngine.Advertisements
{
    public enum ShowResult { Failed, Skipped, Finished }

    public class ShowOptions
    {
        public Action<ShowResult> resultCallback;
    }

    public static class Advertisement
    {
        /// <summary>No video can be shown here, so every show fails; only a test's own call sets another answer.</summary>
        public static ShowResult answer = ShowResult.Failed;

        public static void Show(string placementId, ShowOptions showOptions) => showOptions.resultCallback(answer);
    }
}
