// Stand-in for the lygame game server SDK's LyGames (the real SDK is not available here).
using System;
using System.Collections.Generic;

namespace lygame
{
    /// <summary>
    /// Device services: exit confirm, store review, bad-word check and toasts. The host player
    /// answers the exit confirm through AnswerExitConfirm and shows LastToast.
    /// </summary>
    public static class LyGames
    {
        /// <summary>The stand-in's bad-word list (matched case-insensitively anywhere in the text).</summary>
        public static readonly IReadOnlyList<string> BadWords = new[] { "fuck", "shit", "傻逼", "admin" };

        private static Action<bool> pendingExit;

        /// <summary>The last text passed to showToast, null before the first.</summary>
        public static string LastToast { get; private set; }

        /// <summary>
        /// Shows the device's exit confirm; the callback runs when the player answers.
        /// </summary>
        public static void openExitGame(Action<bool> callback)
        {
            pendingExit = callback;
            Console.WriteLine("[lygame] exit? (answer with: confirm yes|no)");
        }

        /// <summary>
        /// Answers the pending exit confirm. Returns false when none is pending.
        /// </summary>
        public static bool AnswerExitConfirm(bool yes)
        {
            Action<bool> callback = pendingExit;
            if (callback == null)
            {
                return false;
            }
            pendingExit = null;
            callback(yes);
            return true;
        }

        /// <summary>
        /// Whether the store review may be offered: LYGAME_COMMENT = "1" or "true" (default no).
        /// </summary>
        public static bool isComment()
        {
            string value = Environment.GetEnvironmentVariable("LYGAME_COMMENT");
            return value != null
                && (value.Trim() == "1" || value.Trim().Equals("true", StringComparison.OrdinalIgnoreCase));
        }

        /// <summary>
        /// Opens the store's review page; in the stand-in it returns at once.
        /// </summary>
        public static void openComment(Action callback)
        {
            Console.WriteLine("[lygame] store review page opened and closed");
            if (callback != null)
            {
                callback();
            }
        }

        /// <summary>
        /// True when the text contains any word of BadWords.
        /// </summary>
        public static bool isBadWord(string text)
        {
            if (string.IsNullOrEmpty(text))
            {
                return false;
            }
            foreach (string word in BadWords)
            {
                if (text.IndexOf(word, StringComparison.OrdinalIgnoreCase) >= 0)
                {
                    return true;
                }
            }
            return false;
        }

        public static void showToast(string text)
        {
            LastToast = text;
            Console.WriteLine("[lygame] toast: " + text);
        }
    }
}
