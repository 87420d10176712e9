namespace GoogleMobileAds.Api
{
    /// <summary>
    /// The gender options.
    /// </summary>
    public enum Gender
    {
        /// <summary>
        /// Unknown is first, so it is the default value of Gender.
        /// </summary>
        Unknown,
        Male,
        Female
    }
}
