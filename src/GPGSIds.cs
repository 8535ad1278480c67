/// <summary>
/// Holds the achievement identifiers as string constants, one per achievement, for calls that
/// unlock or report them. Being const, each value is copied into the calling code at compile time,
/// so changing a value means rebuilding every caller. The constants are not grouped by kind:
/// character unlocks, jump counts, star totals, and per-world "conquered" and "king of" entries are
/// interleaved. Callers should refer to them by constant name rather than by position or by the
/// string's text.
/// </summary>
public static class GPGSIds {
    /// <summary>
    /// The achievement_unlock_ constants below share one naming pattern, followed by the
    /// character's name as it stands.
    /// </summary>
    public const string achievement_unlock_knox = "ACHIEVEMENT_ID_UNLOCK_KNOX";
    /// <summary>
    /// Jump achievements include achievement_100_jumps and achievement_500_jumps here, plus
    /// achievement_do_more_jumps, achievement_jumper and achievement_master_of_jumping further
    /// down.
    /// </summary>
    public const string achievement_100_jumps = "ACHIEVEMENT_ID_100_JUMPS";
    public const string achievement_key_collector = "ACHIEVEMENT_ID_KEY_COLLECTOR";
    /// <summary>
    /// Each world has both a "conquered" and a "king of the" achievement, and the two constants of
    /// a pair are placed apart.
    /// </summary>
    public const string achievement_the_newtech_conquered = "ACHIEVEMENT_ID_THE_NEWTECH_CONQUERED";
    public const string achievement_moon_stars = "ACHIEVEMENT_ID_MOON_STARS";
    /// <summary>
    /// The star constants come in two sets: count-named ones (a few, handful, many, a pile, tons)
    /// and world-named ones (moon, tech, candy, earth, ice).
    /// </summary>
    public const string achievement_handful_stars = "ACHIEVEMENT_ID_HANDFUL_STARS";
    public const string achievement_many_stars = "ACHIEVEMENT_ID_MANY_STARS";
    public const string achievement_tons_of_stars = "ACHIEVEMENT_ID_TONS_OF_STARS";
    public const string achievement_unlock_lulu = "ACHIEVEMENT_ID_UNLOCK_LULU";
    public const string achievement_tech_stars = "ACHIEVEMENT_ID_TECH_STARS";
    public const string achievement_tutorial_time = "ACHIEVEMENT_ID_TUTORIAL_TIME";
    public const string achievement_unlock_pigy = "ACHIEVEMENT_ID_UNLOCK_PIGY";
    public const string achievement_the_king_of_the_earth = "ACHIEVEMENT_ID_THE_KING_OF_THE_EARTH";
    public const string achievement_unlock_zeon = "ACHIEVEMENT_ID_UNLOCK_ZEON";
    public const string achievement_candy_stars = "ACHIEVEMENT_ID_CANDY_STARS";
    public const string achievement_the_candy_land_conquered = "ACHIEVEMENT_ID_THE_CANDY_LAND_CONQUERED";
    public const string achievement_unlock_feta = "ACHIEVEMENT_ID_UNLOCK_FETA";
    public const string achievement_a_few_stars = "ACHIEVEMENT_ID_A_FEW_STARS";
    public const string achievement_unlock_eras = "ACHIEVEMENT_ID_UNLOCK_ERAS";
    public const string achievement_unlock_rbow = "ACHIEVEMENT_ID_UNLOCK_RBOW";
    public const string achievement_unlock_boxe = "ACHIEVEMENT_ID_UNLOCK_BOXE";
    public const string achievement_no_key = "ACHIEVEMENT_ID_NO_KEY";
    public const string achievement_500_jumps = "ACHIEVEMENT_ID_500_JUMPS";
    public const string achievement_the_king_of_the_candy_land = "ACHIEVEMENT_ID_THE_KING_OF_THE_CANDY_LAND";
    public const string achievement_unlock_maxx = "ACHIEVEMENT_ID_UNLOCK_MAXX";
    public const string achievement_the_moon_conquered = "ACHIEVEMENT_ID_THE_MOON_CONQUERED";
    public const string achievement_unlock_tisa = "ACHIEVEMENT_ID_UNLOCK_TISA";
    public const string achievement_the_king_of_the_moon = "ACHIEVEMENT_ID_THE_KING_OF_THE_MOON";
    public const string achievement_earth_stars = "ACHIEVEMENT_ID_EARTH_STARS";
    public const string achievement_the_cold_ice_conquered = "ACHIEVEMENT_ID_THE_COLD_ICE_CONQUERED";
    public const string achievement_unlock_kody = "ACHIEVEMENT_ID_UNLOCK_KODY";
    public const string achievement_unlock_zyzo = "ACHIEVEMENT_ID_UNLOCK_ZYZO";
    public const string achievement_do_more_jumps = "ACHIEVEMENT_ID_DO_MORE_JUMPS";
    public const string achievement_jumper = "ACHIEVEMENT_ID_JUMPER";
    public const string achievement_a_pile_of_stars = "ACHIEVEMENT_ID_A_PILE_OF_STARS";
    public const string achievement_ice_stars = "ACHIEVEMENT_ID_ICE_STARS";
    public const string achievement_unlock_nana = "ACHIEVEMENT_ID_UNLOCK_NANA";
    public const string achievement_the_king_of_the_newtech = "ACHIEVEMENT_ID_THE_KING_OF_THE_NEWTECH";
    public const string achievement_the_earth_conquered = "ACHIEVEMENT_ID_THE_EARTH_CONQUERED";
    public const string achievement_master_of_jumping = "ACHIEVEMENT_ID_MASTER_OF_JUMPING";
    public const string achievement_the_king_of_the_cold_ice = "ACHIEVEMENT_ID_THE_KING_OF_THE_COLD_ICE";
}
