namespace AdColony
{
    /// <summary>
    /// Specifies the education level of the user. Supports Unity and Optional Assets only.
    /// </summary>
    public enum AdMetadataEducationLevelType
    {
        /// <summary>
        /// Unknown is declared first, so it has the value 0 and is the default. An uninitialized
        /// field or default(AdMetadataEducationLevelType) reads as Unknown, not GradeSchool. Keep
        /// it first so that unset data never reports a real education level.
        /// </summary>
        Unknown,
        /// <value>Elementary education or less.</value>
        GradeSchool,
        /// <value>Some high school education.</value>
        SomeHighSchool,
        /// <value>Education equivalent to a high school certificate.</value>
        HighSchool,
        /// <value>Some college education.</value>
        SomeCollege,
        /// <value>An associate degree granted for completing a two year college program.</value>
        AssociateDegree,
        /// <value>A bachelor degree granted for completing a four year college program.</value>
        BachelorDegree,
        /// <value>A graduate, master or doctorate degree.</value>
        GraduateDegree
    }

    /// <summary>
    /// Specifies the gender of the user. Supports Unity and Optional Assets only.
    /// </summary>
    public enum AdMetadataGenderType
    {
        /// <summary>
        /// Being first, Unknown is the default value 0. An unset gender field reads as Unknown
        /// rather than Male, so moving Male or Female above it would quietly report a real gender
        /// for users who gave none.
        /// </summary>
        Unknown,
        /// <summary>
        /// Male gender.
        /// </summary>
        Male,
        /// <summary>
        /// Female gender.
        /// </summary>
        Female
    }

    /// <summary>
    /// Specifies the marital status of the user. Supports Unity and Optional Assets only.
    /// </summary>
    public enum AdMetadataMaritalStatusType
    {
        /// <summary>
        /// Unknown must stay first so that default(AdMetadataMaritalStatusType) and unset fields
        /// mean Unknown rather than Single. Appending new statuses after Married keeps the existing
        /// numeric values stable.
        /// </summary>
        Unknown,
        /// <summary>
        /// Single.
        /// </summary>
        Single,
        /// <summary>
        /// Married.
        /// </summary>
        Married
    }

    /// <summary>
    /// The orientations for AdColony's in-app messages.
    /// </summary>
    /// <seealso cref="AdColony.AdOptions">AdColony Options</seealso>
    public enum AdOrientationType
    {
        /// <summary>
        /// Ads only play in portrait orientation.
        /// </summary>
        AdColonyOrientationPortrait,
        /// <summary>
        /// Ads only play in landscape orientation.
        /// </summary>
        AdColonyOrientationLandscape,
        /// <summary>
        /// Ads may play in either portrait or landscape.
        /// The device can be in an orientation where your app does not support. 
        /// To enhance the user experience, we recommend supporting all orientations in your app when you opt to show ads in all orientations.
        /// </summary>
        AdColonyOrientationAll
    }

    /// <summary>
    /// Zone Types define what type of AdContainer your zone will allow.
    /// </summary>
    public enum AdZoneType
    {
        /// <summary>
        /// Interstitial ads (ie pre-roll) are full screen ads that display for a finite amount
        /// of time between app activities.  
        /// </summary>
        AdColonyZoneTypeInterstitial,
        /// <summary>
        /// Banner ads are ads that display for a set time consistently until the app
        /// is closed or the ad is unloaded.  They are classified by size.  The available sizes
        /// can be found in the AdColonyAdContainerSize enumeration. 
        /// </summary>
        AdColonyZoneTypeBanner,
        /// <summary>
        /// Native Ads are developer supplied templates that are used to handle displaying advertisments when
        /// the content is not supplied by AdColony.  In order to use a Native ad, it must be enabled as a video adverisement
        /// and assigned to a zone via the AdColony Control Panel.
        /// </summary>
        AdColonyZoneTypeNative
    }

    /// <summary>
    /// Whether to show the end card or the overlay video for in-app purchases.
    /// </summary>
    public enum AdsIAPEngagementType
    {
        /// <summary>
        /// Show the end card after an executed reward-less in-app purchase.
        /// </summary>
        AdColonyIAPEngagementEndCard,
        /// <summary>
        /// Show the overlay video after an executed reward-less in-app purchase.
        /// </summary>
        AdColonyIAPEngagementOverlay
    }
}
