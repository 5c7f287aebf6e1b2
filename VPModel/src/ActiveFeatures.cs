namespace VPModel
{
    [System.Flags]
    public enum ActiveFeatures
    {
        /// <summary>
        /// Enables basic gradient setting
        /// </summary>
        IsBasicAllowed = 0,

        /// <summary>
        /// Enables moving avarage gradient setting
        /// </summary>
        IsMovingAverageAllowed = 1,

        /// <summary>
        /// Enables momentum gradient setting
        /// </summary>
        IsMomentumAllowed = 1 << 1,

        /// <summary>
        /// Enables direction gradient setting
        /// </summary>
        IsDirectionAllowed = 1 << 2,

        /// <summary>
        /// Enables volatlity gradient setting
        /// </summary>
        IsVolatilityAllowed = 1 << 3,

        /// <summary>
        /// Enables strength gradient setting
        /// </summary>
        IsStrengthAllowed = 1 << 4,

        /// <summary>
        /// Enables premium gradient setting
        /// </summary>
        IsPremiumAllowed = 1 << 5,
    }
}
