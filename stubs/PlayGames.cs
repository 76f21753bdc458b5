// Stand-in for Google Play Games: Social.ReportProgress keeps the progress per achievement id and
// calls back with success. Nothing in GooglePlayGames, its BasicApi or UnityEngine.SocialPlatforms is
// called: one empty placeholder each lets the scripts' usings compile.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Social
    {
        public static readonly Dictionary<string, double> reported = new Dictionary<string, double>();

        public static void ReportProgress(string achievementID, double progress, Action<bool> callback)
        {
            reported[achievementID] = progress;
            callback(true);
        }
    }
}

namespace UnityEngine.SocialPlatforms { public class Placeholder { } }
namespace GooglePlayGames { public class Placeholder { } }
namespace GooglePlayGames.BasicApi { public class Placeholder { } }
