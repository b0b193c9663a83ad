/*
 * Holds named colours as compile-time string constants, each written as '#' followed by six
 * hexadecimal digits, for callers that need a colour by name. The class has no methods and no
 * state, so callers read the constants directly. Several names share one value, and some similar
 * names hold different values. For example, danger_dark and DANGER_COLOR_DARK both hold "#CC0000",
 * but info and INFO_COLOR differ. Because these are const, the compiler copies each value into
 * every assembly that reads it, so a changed value reaches those assemblies only after they are
 * rebuilt.
 */
namespace NORTENO
{
    /// <summary>
    /// Static, so it cannot be instantiated, and every member is a public const string.
    /// </summary>
    public static class BootstrapColours
    {
        /// <summary>
        /// These three stand apart from the palette block further down, which has no plain RED,
        /// GREEN or YELLOW entry of its own. For example, GREEN here is "#26ad82", while the
        /// palette's green shades start at GREEN_ACCENT_1.
        /// </summary>
        public const string RED = "#F76160";
        public const string GREEN = "#26ad82";
        public const string YELLOW = "#edb80b";

        /// <summary>
        /// WHITE is declared only here, while BLACK sits in the palette block.
        /// </summary>
        public const string WHITE = "#FFFFFF";
        /// <summary>
        /// From default_ to secondary_dark the names come in pairs, a base value and then a _dark
        /// value. default_ and primary hold exactly the same strings as default_color and
        /// primary_color below.
        /// </summary>
        public const string default_ = "#2BBBAD";
        /// <summary>
        /// Same value as default_color_dark and TEAL_DARKEN_3, so all three names give one colour.
        /// </summary>
        public const string default_dark = "#00695c";
        public const string primary = "#4285F4";
        /// <summary>
        /// Same value as primary_color_dark and BLUE_DARKEN_4.
        /// </summary>
        public const string primary_dark = "#0d47a1";
        /// <summary>
        /// Same colour as DANGER_COLOR but in lower case, so string equality between the two is
        /// false while the parsed colours are equal.
        /// </summary>
        public const string danger = "#ff4444";
        /// <summary>
        /// Identical to DANGER_COLOR_DARK.
        /// </summary>
        public const string danger_dark = "#CC0000";
        /// <summary>
        /// Like danger, this matches WARNING_COLOR only when case is ignored; warning_dark equals
        /// WARNING_COLOR_DARK exactly.
        /// </summary>
        public const string warning = "#ffbb33";
        public const string warning_dark = "#FF8800";
        /// <summary>
        /// success and success_dark equal SUCCESS_COLOR and SUCCESS_COLOR_DARK exactly.
        /// </summary>
        public const string success = "#00C851";
        public const string success_dark = "#007E33";
        /// <summary>
        /// info and info_dark hold different values from INFO_COLOR and INFO_COLOR_DARK, so the two
        /// name styles give different colours here.
        /// </summary>
        public const string info = "#33b5e5";
        public const string info_dark = "#0099CC";
        /// <summary>
        /// secondary and secondary_dark also differ from secondary_color and secondary_color_dark
        /// further down, so these names cannot be swapped for each other.
        /// </summary>
        public const string secondary = "#6c757d";
        public const string secondary_dark = "#343a40";
        /// <summary>
        /// babyPink is a single value with no _dark partner.
        /// </summary>
        public const string babyPink = "#F65656";
        /// <summary>
        /// Same value as GREY_DARKEN_4.
        /// </summary>
        public const string elegant_color_dark = "#212121";


        /// <summary>
        /// The upper-case *_COLOR names and the lower-case *_color names form a second set of base
        /// and _dark pairs, and this set overlaps the first set as noted above.
        /// </summary>
        public const string DANGER_COLOR = "#FF4444";
        public const string DANGER_COLOR_DARK = "#CC0000";
        public const string WARNING_COLOR = "#FFBB33";
        public const string WARNING_COLOR_DARK = "#FF8800";
        public const string SUCCESS_COLOR = "#00C851";
        public const string SUCCESS_COLOR_DARK = "#007E33";
        /// <summary>
        /// INFO_COLOR and INFO_COLOR_DARK differ from their lower-case counterparts in the first
        /// set, as secondary_color does below.
        /// </summary>
        public const string INFO_COLOR = "#17a2b8";
        public const string INFO_COLOR_DARK = "#148ea1";
        /// <summary>
        /// Exact duplicates of default_ and default_dark.
        /// </summary>
        public const string default_color = "#2BBBAD";
        public const string default_color_dark = "#00695c";
        /// <summary>
        /// Exact duplicates of primary and primary_dark.
        /// </summary>
        public const string primary_color = "#4285F4";
        public const string primary_color_dark = "#0d47a1";

        /// <summary>
        /// Different from secondary and secondary_dark above.
        /// </summary>
        public const string secondary_color = "#aa66cc";
        public const string secondary_color_dark = "#9933CC";
        /// <summary>
        /// PURPLE_LIGHTEN_1 is declared only here, apart from the PURPLE entries in the palette
        /// block, which go from PURPLE_DARKEN_4 straight to PURPLE_LIGHTEN_2.
        /// </summary>
        public const string PURPLE_LIGHTEN_1 = "#ab47bc";

        /// <summary>
        /// From here to the end the constants are sorted by name, except for PURPLE_ACCENT_4, and
        /// every value is in lower case. A full hue, as amber shows, runs base, ACCENT_1 to
        /// ACCENT_4, DARKEN_1 to DARKEN_4, then LIGHTEN_1 to LIGHTEN_5. The notes below mark the
        /// hues that leave steps out.
        /// </summary>
        public const string AMBER = "#ffc107";
        public const string AMBER_ACCENT_1 = "#ffe57f";
        public const string AMBER_ACCENT_2 = "#ffd740";
        public const string AMBER_ACCENT_3 = "#ffc400";
        public const string AMBER_ACCENT_4 = "#ffab00";
        public const string AMBER_DARKEN_1 = "#ffb300";
        public const string AMBER_DARKEN_2 = "#ffa000";
        public const string AMBER_DARKEN_3 = "#ff8f00";
        public const string AMBER_DARKEN_4 = "#ff6f00";
        public const string AMBER_LIGHTEN_1 = "#ffca28";
        public const string AMBER_LIGHTEN_2 = "#ffd54f";
        public const string AMBER_LIGHTEN_3 = "#ffe082";
        public const string AMBER_LIGHTEN_4 = "#ffecb3";
        public const string AMBER_LIGHTEN_5 = "#fff8e1";
        /// <summary>
        /// BLACK is the palette's only entry with no shades.
        /// </summary>
        public const string BLACK = "#000000";
        public const string BLUE = "#2196f3";
        public const string BLUE_ACCENT_1 = "#82b1ff";
        public const string BLUE_ACCENT_2 = "#448aff";
        public const string BLUE_ACCENT_3 = "#2979ff";
        public const string BLUE_ACCENT_4 = "#2962ff";
        public const string BLUE_DARKEN_1 = "#1e88e5";
        public const string BLUE_DARKEN_2 = "#1976d2";
        public const string BLUE_DARKEN_3 = "#1565c0";
        /// <summary>
        /// Same value as primary_dark and primary_color_dark.
        /// </summary>
        public const string BLUE_DARKEN_4 = "#0d47a1";
        /// <summary>
        /// BLUE_GREY has no ACCENT steps, and the name sort places it here, between BLUE_DARKEN_4
        /// and BLUE_LIGHTEN_1, which splits the BLUE shades in two.
        /// </summary>
        public const string BLUE_GREY = "#607d8b";
        public const string BLUE_GREY_DARKEN_1 = "#546e7a";
        public const string BLUE_GREY_DARKEN_2 = "#455a64";
        public const string BLUE_GREY_DARKEN_3 = "#37474f";
        public const string BLUE_GREY_DARKEN_4 = "#263238";
        public const string BLUE_GREY_LIGHTEN_1 = "#78909c";
        public const string BLUE_GREY_LIGHTEN_2 = "#90a4ae";
        public const string BLUE_GREY_LIGHTEN_3 = "#b0bec5";
        public const string BLUE_GREY_LIGHTEN_4 = "#cfd8dc";
        public const string BLUE_GREY_LIGHTEN_5 = "#eceff1";
        public const string BLUE_LIGHTEN_1 = "#42a5f5";
        public const string BLUE_LIGHTEN_2 = "#64b5f6";
        public const string BLUE_LIGHTEN_3 = "#90caf9";
        public const string BLUE_LIGHTEN_4 = "#bbdefb";
        public const string BLUE_LIGHTEN_5 = "#e3f2fd";
        /// <summary>
        /// BROWN, like BLUE_GREY, has only base, DARKEN and LIGHTEN steps.
        /// </summary>
        public const string BROWN = "#795548";
        public const string BROWN_DARKEN_1 = "#6d4c41";
        public const string BROWN_DARKEN_2 = "#5d4037";
        public const string BROWN_DARKEN_3 = "#4e342e";
        public const string BROWN_DARKEN_4 = "#3e2723";
        public const string BROWN_LIGHTEN_1 = "#8d6e63";
        public const string BROWN_LIGHTEN_2 = "#a1887f";
        public const string BROWN_LIGHTEN_3 = "#bcaaa4";
        public const string BROWN_LIGHTEN_4 = "#d7ccc8";
        public const string BROWN_LIGHTEN_5 = "#efebe9";
        public const string CYAN = "#00bcd4";
        public const string CYAN_ACCENT_1 = "#84ffff";
        public const string CYAN_ACCENT_2 = "#18ffff";
        public const string CYAN_ACCENT_3 = "#00e5ff";
        public const string CYAN_ACCENT_4 = "#00b8d4";
        public const string CYAN_DARKEN_1 = "#00acc1";
        public const string CYAN_DARKEN_2 = "#0097a7";
        public const string CYAN_DARKEN_3 = "#00838f";
        public const string CYAN_DARKEN_4 = "#006064";
        public const string CYAN_LIGHTEN_1 = "#26c6da";
        public const string CYAN_LIGHTEN_2 = "#4dd0e1";
        public const string CYAN_LIGHTEN_3 = "#80deea";
        public const string CYAN_LIGHTEN_4 = "#b2ebf2";
        public const string CYAN_LIGHTEN_5 = "#e0f7fa";
        /// <summary>
        /// DEEP_ORANGE also has no ACCENT steps.
        /// </summary>
        public const string DEEP_ORANGE = "#ff5722";
        public const string DEEP_ORANGE_DARKEN_1 = "#f4511e";
        public const string DEEP_ORANGE_DARKEN_2 = "#e64a19";
        public const string DEEP_ORANGE_DARKEN_3 = "#d84315";
        public const string DEEP_ORANGE_DARKEN_4 = "#bf360c";
        public const string DEEP_ORANGE_LIGHTEN_1 = "#ff7043";
        public const string DEEP_ORANGE_LIGHTEN_2 = "#ff8a65";
        public const string DEEP_ORANGE_LIGHTEN_3 = "#ffab91";
        public const string DEEP_ORANGE_LIGHTEN_4 = "#ffccbc";
        public const string DEEP_ORANGE_LIGHTEN_5 = "#fbe9e7";
        public const string DEEP_PURPLE = "#673ab7";
        public const string DEEP_PURPLE_ACCENT_1 = "#b388ff";
        public const string DEEP_PURPLE_ACCENT_2 = "#7c4dff";
        public const string DEEP_PURPLE_ACCENT_3 = "#651fff";
        public const string DEEP_PURPLE_ACCENT_4 = "#6200ea";
        public const string DEEP_PURPLE_DARKEN_1 = "#5e35b1";
        public const string DEEP_PURPLE_DARKEN_2 = "#512da8";
        public const string DEEP_PURPLE_DARKEN_3 = "#4527a0";
        public const string DEEP_PURPLE_DARKEN_4 = "#311b92";
        public const string DEEP_PURPLE_LIGHTEN_1 = "#7e57c2";
        public const string DEEP_PURPLE_LIGHTEN_2 = "#9575cd";
        public const string DEEP_PURPLE_LIGHTEN_3 = "#b39ddb";
        public const string DEEP_PURPLE_LIGHTEN_4 = "#d1c4e9";
        public const string DEEP_PURPLE_LIGHTEN_5 = "#ede7f6";
        /// <summary>
        /// This block has no base GREEN entry, and the GREEN name at the top holds its own value,
        /// which is outside these steps.
        /// </summary>
        public const string GREEN_ACCENT_1 = "#b9f6ca";
        public const string GREEN_ACCENT_2 = "#69f0ae";
        public const string GREEN_ACCENT_3 = "#00e676";
        public const string GREEN_ACCENT_4 = "#00c853";
        public const string GREEN_DARKEN_1 = "#43a047";
        public const string GREEN_DARKEN_2 = "#388e3c";
        public const string GREEN_DARKEN_3 = "#2e7d32";
        public const string GREEN_DARKEN_4 = "#1b5e20";
        public const string GREEN_LIGHTEN_1 = "#66bb6a";
        public const string GREEN_LIGHTEN_2 = "#81c784";
        public const string GREEN_LIGHTEN_3 = "#a5d6a7";
        public const string GREEN_LIGHTEN_4 = "#c8e6c9";
        public const string GREEN_LIGHTEN_5 = "#e8f5e9";
        /// <summary>
        /// GREY has no ACCENT steps.
        /// </summary>
        public const string GREY = "#9e9e9e";
        public const string GREY_DARKEN_1 = "#757575";
        public const string GREY_DARKEN_2 = "#616161";
        public const string GREY_DARKEN_3 = "#424242";
        /// <summary>
        /// Same value as elegant_color_dark.
        /// </summary>
        public const string GREY_DARKEN_4 = "#212121";
        public const string GREY_LIGHTEN_1 = "#bdbdbd";
        public const string GREY_LIGHTEN_2 = "#e0e0e0";
        public const string GREY_LIGHTEN_3 = "#eeeeee";
        public const string GREY_LIGHTEN_4 = "#f5f5f5";
        public const string GREY_LIGHTEN_5 = "#fafafa";
        public const string INDIGO = "#3f51b5";
        public const string INDIGO_ACCENT_1 = "#8c9eff";
        public const string INDIGO_ACCENT_2 = "#536dfe";
        public const string INDIGO_ACCENT_3 = "#3d5afe";
        public const string INDIGO_ACCENT_4 = "#304ffe";
        public const string INDIGO_DARKEN_1 = "#3949ab";
        public const string INDIGO_DARKEN_2 = "#303f9f";
        public const string INDIGO_DARKEN_3 = "#283593";
        public const string INDIGO_DARKEN_4 = "#1a237e";
        public const string INDIGO_LIGHTEN_1 = "#5c6bc0";
        public const string INDIGO_LIGHTEN_2 = "#7986cb";
        public const string INDIGO_LIGHTEN_3 = "#9fa8da";
        public const string INDIGO_LIGHTEN_4 = "#c5cae9";
        public const string INDIGO_LIGHTEN_5 = "#e8eaf6";
        public const string LIGHT_BLUE = "#03a9f4";
        public const string LIGHT_BLUE_ACCENT_1 = "#80d8ff";
        public const string LIGHT_BLUE_ACCENT_2 = "#40c4ff";
        public const string LIGHT_BLUE_ACCENT_3 = "#00b0ff";
        public const string LIGHT_BLUE_ACCENT_4 = "#0091ea";
        public const string LIGHT_BLUE_DARKEN_1 = "#039be5";
        public const string LIGHT_BLUE_DARKEN_2 = "#0288d1";
        public const string LIGHT_BLUE_DARKEN_3 = "#0277bd";
        public const string LIGHT_BLUE_DARKEN_4 = "#01579b";
        public const string LIGHT_BLUE_LIGHTEN_1 = "#29b6f6";
        public const string LIGHT_BLUE_LIGHTEN_2 = "#4fc3f7";
        public const string LIGHT_BLUE_LIGHTEN_3 = "#81d4fa";
        public const string LIGHT_BLUE_LIGHTEN_4 = "#b3e5fc";
        public const string LIGHT_BLUE_LIGHTEN_5 = "#e1f5fe";
        public const string LIGHT_GREEN = "#8bc34a";
        public const string LIGHT_GREEN_ACCENT_1 = "#ccff90";
        public const string LIGHT_GREEN_ACCENT_2 = "#b2ff59";
        public const string LIGHT_GREEN_ACCENT_3 = "#76ff03";
        public const string LIGHT_GREEN_ACCENT_4 = "#64dd17";
        public const string LIGHT_GREEN_DARKEN_1 = "#7cb342";
        public const string LIGHT_GREEN_DARKEN_2 = "#689f38";
        public const string LIGHT_GREEN_DARKEN_3 = "#558b2f";
        public const string LIGHT_GREEN_DARKEN_4 = "#33691e";
        public const string LIGHT_GREEN_LIGHTEN_1 = "#9ccc65";
        public const string LIGHT_GREEN_LIGHTEN_2 = "#aed581";
        public const string LIGHT_GREEN_LIGHTEN_3 = "#c5e1a5";
        public const string LIGHT_GREEN_LIGHTEN_4 = "#dcedc8";
        public const string LIGHT_GREEN_LIGHTEN_5 = "#f1f8e9";
        public const string LIME = "#cddc39";
        public const string LIME_ACCENT_1 = "#f4ff81";
        public const string LIME_ACCENT_2 = "#eeff41";
        public const string LIME_ACCENT_3 = "#c6ff00";
        public const string LIME_ACCENT_4 = "#aeea00";
        public const string LIME_DARKEN_1 = "#c0ca33";
        public const string LIME_DARKEN_2 = "#afb42b";
        public const string LIME_DARKEN_3 = "#9e9d24";
        public const string LIME_DARKEN_4 = "#827717";
        public const string LIME_LIGHTEN_1 = "#d4e157";
        public const string LIME_LIGHTEN_2 = "#dce775";
        public const string LIME_LIGHTEN_3 = "#e6ee9c";
        public const string LIME_LIGHTEN_4 = "#f0f4c3";
        public const string LIME_LIGHTEN_5 = "#f9fbe7";
        /// <summary>
        /// MDB_COLOR has base, DARKEN and LIGHTEN steps but no ACCENT steps.
        /// </summary>
        public const string MDB_COLOR = "#45526e";
        public const string MDB_COLOR_DARKEN_1 = "#3b465e";
        public const string MDB_COLOR_DARKEN_2 = "#2e3951";
        public const string MDB_COLOR_DARKEN_3 = "#1c2a48";
        public const string MDB_COLOR_DARKEN_4 = "#1c2331";
        public const string MDB_COLOR_LIGHTEN_1 = "#59698d";
        public const string MDB_COLOR_LIGHTEN_2 = "#7283a7";
        public const string MDB_COLOR_LIGHTEN_3 = "#929fba";
        public const string MDB_COLOR_LIGHTEN_4 = "#b1bace";
        public const string MDB_COLOR_LIGHTEN_5 = "#d0d6e2";
        public const string ORANGE = "#ff9800";
        public const string ORANGE_ACCENT_1 = "#ffd180";
        public const string ORANGE_ACCENT_2 = "#ffab40";
        public const string ORANGE_ACCENT_3 = "#ff9100";
        public const string ORANGE_ACCENT_4 = "#ff6d00";
        public const string ORANGE_DARKEN_1 = "#fb8c00";
        public const string ORANGE_DARKEN_2 = "#f57c00";
        public const string ORANGE_DARKEN_3 = "#ef6c00";
        public const string ORANGE_DARKEN_4 = "#e65100";
        public const string ORANGE_LIGHTEN_1 = "#ffa726";
        public const string ORANGE_LIGHTEN_2 = "#ffb74d";
        public const string ORANGE_LIGHTEN_3 = "#ffcc80";
        public const string ORANGE_LIGHTEN_4 = "#ffe0b2";
        public const string ORANGE_LIGHTEN_5 = "#fff3e0";
        public const string PINK = "#e91e63";
        public const string PINK_ACCENT_1 = "#ff80ab";
        public const string PINK_ACCENT_2 = "#ff4081";
        public const string PINK_ACCENT_3 = "#f50057";
        public const string PINK_ACCENT_4 = "#c51162";
        public const string PINK_DARKEN_1 = "#d81b60";
        public const string PINK_DARKEN_2 = "#c2185b";
        public const string PINK_DARKEN_3 = "#ad1457";
        public const string PINK_DARKEN_4 = "#880e4f";
        public const string PINK_LIGHTEN_1 = "#ec407a";
        public const string PINK_LIGHTEN_2 = "#f06292";
        public const string PINK_LIGHTEN_3 = "#f48fb1";
        public const string PINK_LIGHTEN_4 = "#f8bbd0";
        public const string PINK_LIGHTEN_5 = "#fce4ec";
        /// <summary>
        /// The purple shades break the pattern: ACCENT_4 comes before ACCENT_1, and LIGHTEN starts
        /// at 2 because PURPLE_LIGHTEN_1 is declared earlier, next to secondary_color_dark.
        /// </summary>
        public const string PURPLE = "#9c27b0";
        public const string PURPLE_ACCENT_4 = "#aa00ff";
        public const string PURPLE_ACCENT_1 = "#ea80fc";
        public const string PURPLE_ACCENT_2 = "#e040fb";
        public const string PURPLE_ACCENT_3 = "#d500f9";
        public const string PURPLE_DARKEN_1 = "#8e24aa";
        public const string PURPLE_DARKEN_2 = "#7b1fa2";
        public const string PURPLE_DARKEN_3 = "#6a1b9a";
        public const string PURPLE_DARKEN_4 = "#4a148c";
        public const string PURPLE_LIGHTEN_2 = "#ba68c8";
        public const string PURPLE_LIGHTEN_3 = "#ce93d8";
        public const string PURPLE_LIGHTEN_4 = "#e1bee7";
        public const string PURPLE_LIGHTEN_5 = "#f3e5f5";
        /// <summary>
        /// As with green, this block has no base RED entry, and RED at the top holds a value
        /// outside these steps.
        /// </summary>
        public const string RED_ACCENT_1 = "#ff8a80";
        public const string RED_ACCENT_2 = "#ff5252";
        public const string RED_ACCENT_3 = "#ff1744";
        public const string RED_ACCENT_4 = "#d50000";
        public const string RED_DARKEN_1 = "#e53935";
        public const string RED_DARKEN_2 = "#d32f2f";
        public const string RED_DARKEN_3 = "#c62828";
        public const string RED_DARKEN_4 = "#b71c1c";
        public const string RED_LIGHTEN_1 = "#ef5350";
        public const string RED_LIGHTEN_2 = "#e57373";
        public const string RED_LIGHTEN_3 = "#ef9a9a";
        public const string RED_LIGHTEN_4 = "#ffcdd2";
        public const string RED_LIGHTEN_5 = "#ffebee";
        public const string TEAL = "#009688";
        public const string TEAL_ACCENT_1 = "#a7ffeb";
        public const string TEAL_ACCENT_2 = "#64ffda";
        public const string TEAL_ACCENT_3 = "#1de9b6";
        public const string TEAL_ACCENT_4 = "#00bfa5";
        public const string TEAL_DARKEN_1 = "#00897b";
        public const string TEAL_DARKEN_2 = "#00796b";
        /// <summary>
        /// Same value as default_dark and default_color_dark.
        /// </summary>
        public const string TEAL_DARKEN_3 = "#00695c";
        public const string TEAL_DARKEN_4 = "#004d40";
        public const string TEAL_LIGHTEN_1 = "#26a69a";
        public const string TEAL_LIGHTEN_2 = "#4db6ac";
        public const string TEAL_LIGHTEN_3 = "#80cbc4";
        public const string TEAL_LIGHTEN_4 = "#b2dfdb";
        public const string TEAL_LIGHTEN_5 = "#e0f2f1";
        /// <summary>
        /// Yellow also starts at YELLOW_ACCENT_1, so YELLOW at the top is the only plain yellow
        /// name.
        /// </summary>
        public const string YELLOW_ACCENT_1 = "#ffff8d";
        public const string YELLOW_ACCENT_2 = "#ffff00";
        public const string YELLOW_ACCENT_3 = "#ffea00";
        public const string YELLOW_ACCENT_4 = "#ffd600";
        public const string YELLOW_DARKEN_1 = "#fdd835";
        public const string YELLOW_DARKEN_2 = "#fbc02d";
        public const string YELLOW_DARKEN_3 = "#f9a825";
        public const string YELLOW_DARKEN_4 = "#f57f17";
        public const string YELLOW_LIGHTEN_1 = "#ffee58";
        public const string YELLOW_LIGHTEN_2 = "#fff176";
        public const string YELLOW_LIGHTEN_3 = "#fff59d";
        public const string YELLOW_LIGHTEN_4 = "#fff9c4";
        public const string YELLOW_LIGHTEN_5 = "#fffde7";
    }
}
