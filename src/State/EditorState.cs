/*
 * Groups string constants in one static class so that other code can refer to each stored setting
 * by a named field instead of repeating the literal text. The class has no state or methods, and
 * every member is a compile-time const, so its value is copied into each assembly that references
 * it and a changed value only takes effect once that code is rebuilt.
 */
namespace MelleVel.State
{
    public static class EditorState
    {
        public const string FieldInternetAvailability = "Editor_InternetAvailability";
        public const string FieldAllowCloudSave = "Editor_AllowCloudSave";

        public const string FieldScreenOrientation = "FieldScreenOrientation";

        public const string FieldGoogleDocID = "Editor_GoogleDocID";

        /// <summary>
        /// The value names Android and differs from the field name, so a search for the field name
        /// will not find this literal.
        /// </summary>
        public const string FieldBuildID = "Editor_AndroidBuildID";

        public const string FieldAdsSuccessRate = "Editor_AdsSuccessRate";

        public const string FieldOfferWallCallBackCount = "Editor_OfferWallCallBackCount";

        public const string FieldBuildPanelUploadAssetBundle = "FieldBuildPanelUploadAssetBundle";
        public const string FieldBuildPanelUsingExternalAssets = "FieldBuildPanelUsingExternalAssets";
        public const string FieldBuildAndroidBuildSystem = "FieldBuildAndroidBuildSystem";
        public const string FieldBuildScriptingBackEnd = "FieldBuildScriptingBackEnd";

        public const string FieldUseCustomSheet = "FieldUseCustomSheet";
        public const string FieldCustomSheetID = "FieldCustomSheetID";

        public const string FieldUseOrignalBuildID = "FieldUseOrignalBuildID";

        public const string FieldDevPanelTimeSkipped = "FieldDevPanelTimeSkipped";

        public const string FieldServerInstance = "FieldServerInstance";

        public const string FieldDeviceID = "FieldDeviceID";

        public const string FieldDeviceName = "FieldDeviceName";

        /// <summary>
        /// From here down every constant is private, so code outside this class cannot reach these
        /// names through it.
        /// </summary>
        private const string FieldFacebookID = "FieldFacebookID";

        private const string FieldFacebookToken = "FieldFacebookToken";

        private const string FieldGameCenterID = "FieldGameCenterID";

        private const string FieldSubscriptionActive = "FieldSubscriptionActive";

        private const string FieldSubscriptionTrialActive = "FieldSubscriptionTrialActive";

        private const string FieldRedeemCodeActive = "FieldRedeemCodeActive";

        private const string FieldRedeemCode = "FieldRedeemCode";

        private const string FieldRedeemCodeLocation = "FieldRedeemCodeLocation";

        private const string FieldInvitedFriendID = "FieldInvitedFriendID";

        private const string FieldInvitedFriendIDActive = "FieldInvitedFriendIDActive";
        
        private const string FieldAdminGiftActive = "FieldAdminGiftActive";

        private const string FieldNewsletterPlayerID = "FieldNewsletterPlayerID";

        private const string FieldNewsletterActive = "FieldNewsletterActive";
    }
}
