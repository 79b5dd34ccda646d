/*
 * Exposes localized interface strings as named properties over a MessageBundle. Each getter looks
 * its key up in the bundle on every read rather than caching, so the text always comes from
 * whatever bundle was passed in. Most keys equal the property name, and getMessage covers keys
 * that have no property.
 */
using RallaTo.Common.Data;
namespace Lightomania.Data.Localization
{
    public class LocalizedMessages
    {
        /// <summary>
        /// Readonly and set once from the constructor. Switching language therefore means building
        /// a new LocalizedMessages around another bundle.
        /// </summary>
        private readonly MessageBundle _bundle;

        public LocalizedMessages(MessageBundle bundle)
        {
            _bundle = bundle;
        }

        /// <summary>
        /// Builds a new five-element array on each access, holding remind_1 to remind_5 in that
        /// order. Callers may keep or change it without affecting later calls.
        /// </summary>
        public string[] localNotifications
        {
            get
            {
                return new[]
                {
                    _bundle["remind_1"],
                    _bundle["remind_2"],
                    _bundle["remind_3"],
                    _bundle["remind_4"],
                    _bundle["remind_5"]
                };
            }
        }

        /// <summary>
        /// Like every property below, the lookup key is the quoted string and not the property
        /// name, so renaming a property leaves its key unchanged.
        /// </summary>
        public string level
        {
            get { return _bundle["level"]; }
        }

        public string loading
        {
            get { return _bundle["loading"]; }
        }

        public string privacyPolicy
        {
            get { return _bundle["privacyPolicy"]; }
        }

        public string processing
        {
            get { return _bundle["processing"]; }
        }

        public string formulaTip
        {
            get { return _bundle["formulaTip"]; }
        }

        public string total
        {
            get { return _bundle["total"]; }
        }

        public string inAppTrue
        {
            get { return _bundle["inAppTrue"]; }
        }

        public string inAppFalse
        {
            get { return _bundle["inAppFalse"]; }
        }

        public string inAppRestoreEmpty
        {
            get { return _bundle["inAppRestoreEmpty"]; }
        }

        public string join
        {
            get { return _bundle["join"]; }
        }

        public string later
        {
            get { return _bundle["later"]; }
        }

        public string joinFacebookMsg
        {
            get { return _bundle["joinFacebookMsg"]; }
        }

        /// <summary>
        /// Spelled "greate" in both the property and the key, so the bundle entry has to use that
        /// same spelling.
        /// </summary>
        public string greate
        {
            get { return _bundle["greate"]; }
        }

        public string good
        {
            get { return _bundle["good"]; }
        }

        public string perfect
        {
            get { return _bundle["perfect"]; }
        }

        public string excellent
        {
            get { return _bundle["excellent"]; }
        }

        public string goodJumps
        {
            get { return _bundle["goodJumps"]; }
        }

        public string badJumps
        {
            get { return _bundle["badJumps"]; }
        }

        public string packComplete
        {
            get { return _bundle["packComplete"]; }
        }

        public string comingSoon
        {
            get { return _bundle["comingSoon"]; }
        }

        public string joinUsForUpdates
        {
            get { return _bundle["joinUsForUpdates"]; }
        }

        public string fullVersion
        {
            get { return _bundle["fullVersion"]; }
        }

        public string buyFullVersion
        {
            get { return _bundle["buyFullVersion"]; }
        }

        public string buyFullVersionQuestion
        {
            get { return _bundle["buyFullVersionQuestion"]; }
        }

        public string playTutorialQuestion
        {
            get { return _bundle["playTutorialQuestion"]; }
        }

        /// <summary>
        /// Pack names come from fixed keys pack1Name to pack3Name. Any other pack needs a new key
        /// and property, or a lookup through getMessage.
        /// </summary>
        public string pack1Name
        {
            get { return _bundle["pack1Name"]; }
        }

        public string pack2Name
        {
            get { return _bundle["pack2Name"]; }
        }

        public string pack3Name
        {
            get { return _bundle["pack3Name"]; }
        }

        public string unlockAll
        {
            get { return _bundle["unlockAll"]; }
        }

        public string missingMessage
        {
            get { return _bundle["missingMessage"]; }
        }

        public string toUnlockMessage
        {
            get { return _bundle["toUnlockMessage"]; }
        }

        public string getMoreMessage
        {
            get { return _bundle["getMoreMessage"]; }
        }

        public string getWings
        {
            get { return _bundle["getWings"]; }
        }

        public string buyWingsMsg
        {
            get { return _bundle["buyWingsMsg"]; }
        }

        public string restorePurchases
        {
            get { return _bundle["restorePurchases"]; }
        }

        /// <summary>
        /// forParentsMsg, touchTheMsg, circle, triangle, rectangle and for2SecondsMsg are separate
        /// entries. This class returns each piece on its own and does no joining or formatting.
        /// </summary>
        public string forParentsMsg
        {
            get { return _bundle["forParentsMsg"]; }
        }

        public string touchTheMsg
        {
            get { return _bundle["touchTheMsg"]; }
        }

        public string circle
        {
            get { return _bundle["circle"]; }
        }

        public string triangle
        {
            get { return _bundle["triangle"]; }
        }

        public string rectangle
        {
            get { return _bundle["rectangle"]; }
        }

        public string for2SecondsMsg
        {
            get { return _bundle["for2SecondsMsg"]; }
        }

        public string videoTips
        {
            get { return _bundle["videoTips"]; }
        }

        public string useVideoTipsMsg
        {
            get { return _bundle["useVideoTipsMsg"]; }
        }
        
        public string buyAllLevels
        {
            get { return _bundle["buyAllLevels"]; }
        }

        public string credits
        {
            get { return _bundle["credits"]; }
        }

        public string creditsText
        {
            get { return _bundle["creditsText"]; }
        }

        /// <summary>
        /// Like skipLevel and resetGame, movieTips pairs a short label with a separate longer
        /// message key, and each is looked up independently.
        /// </summary>
        public string movieTips
        {
            get { return _bundle["movieTips"]; }
        }

        public string movieTipsDialogMsg
        {
            get { return _bundle["movieTipsDialogMsg"]; }
        }

        public string skipLevel
        {
            get { return _bundle["skipLevel"]; }
        }

        public string skipLevelDialogMsg
        {
            get { return _bundle["skipLevelDialogMsg"]; }
        }

        public string resetGame
        {
            get { return _bundle["resetGame"]; }
        }

        public string resetGameMsg
        {
            get { return _bundle["resetGameMsg"]; }
        }

        /// <summary>
        /// The five rateAlert getters are independent lookups; nothing here ties them together.
        /// </summary>
        public string rateAlertCaption
        {
            get { return _bundle["rateAlertCaption"]; }
        }

        public string rateAlertLater
        {
            get { return _bundle["rateAlertLater"]; }
        }

        /// <summary>
        /// The key "rateAlertYES" differs in case from the property name, so the bundle entry must
        /// stay in step with the quoted key.
        /// </summary>
        public string rateAlertYes
        {
            get { return _bundle["rateAlertYES"]; }
        }

        public string rateAlertNo
        {
            get { return _bundle["rateAlertNo"]; }
        }

        public string rateAlertDescription
        {
            get { return _bundle["rateAlertDescription"]; }
        }

        public string nextPackUnlockedDialogMsg
        {
            get { return _bundle["nextPackUnlockedDialogMsg"]; }
        }

        public string chooseOne
        {
            get { return _bundle["chooseOne"]; }
        }

        public string allPacksPassedMsg
        {
            get { return _bundle["allPacksPassedMsg"]; }
        }

        public string youDidIt
        {
            get { return _bundle["youDidIt"]; }
        }

        /// <summary>
        /// Returned exactly as stored, with no placeholders filled in here.
        /// </summary>
        public string shareMsg
        {
            get { return _bundle["shareMsg"]; }
        }
        
        /// <summary>
        /// Passes any key straight to the bundle indexer, so an unknown key behaves however the
        /// bundle handles it. The named properties are shortcuts for this same lookup.
        /// </summary>
        public string getMessage(string messageId)
        {
            return _bundle[messageId];
        }
    }
}
