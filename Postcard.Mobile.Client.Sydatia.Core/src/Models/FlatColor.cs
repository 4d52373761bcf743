/*
 * Defines named colours as ints that pack red into bits 16–23, green into 8–15 and blue into 0–7,
 * leaving the top byte zero so no alpha is set. Each component must stay within 0–255, because a
 * larger value would spill into the next component's bits.
 */
namespace Postcard.Mobile.Client.Sydatia.Core.Models
{
    public static class FlatColor
    {
        /// <summary>
        /// The (0 &lt;&lt; 24) term adds nothing, so White = 16777215 = 0x00FFFFFF, with the same
        /// zero top byte as every other colour.
        /// </summary>
        public static int White { get { return (255 << 16) + (255 << 8) + (255) + (0 << 24); } }
        public static int Black { get { return (0 << 16) + (0 << 8) + (0); } }
        /// <summary>
        /// Worked example: 30·65536 + 39·256 + 46 = 1976110 = 0x1E272E.
        /// </summary>
        public static int BlackPearl { get { return (30 << 16) + (39 << 8) + (46); } }
        public static int RaisinBlack { get { return (38 << 16) + (38 << 8) + (38); } }
        public static int OuterSpace { get { return (46 << 16) + (49 << 8) + (49); } }
        public static int DraculaOrchid { get { return (45 << 16) + (52 << 8) + (54); } }
        public static int Clouds { get { return (236 << 16) + (240 << 8) + (241); } }
        public static int Silver { get { return (189 << 16) + (195 << 8) + (199); } }
        public static int Concrete { get { return (149 << 16) + (165 << 8) + (166); } }
        public static int Asbestos { get { return (127 << 16) + (140 << 8) + (141); } }
        public static int Turquoise { get { return (26 << 16) + (188 << 8) + (156); } }
        public static int GreenSea { get { return (22 << 16) + (160 << 8) + (133); } }
        public static int SunFlower { get { return (241 << 16) + (196 << 8) + (15); } }
        public static int Orange { get { return (243 << 16) + (156 << 8) + (18); } }
        public static int Carrot { get { return (230 << 16) + (126 << 8) + (34); } }
        /// <summary>
        /// A zero blue component leaves the low byte empty: 211·65536 + 84·256 = 0xD35400.
        /// </summary>
        public static int Pumpkin { get { return (211 << 16) + (84 << 8) + (0); } }
        public static int Emerald { get { return (46 << 16) + (204 << 8) + (113); } }
        public static int Nephritis { get { return (39 << 16) + (174 << 8) + (96); } }
        public static int PeterRiver { get { return (52 << 16) + (152 << 8) + (219); } }
        public static int BelizeHole { get { return (41 << 16) + (128 << 8) + (185); } }
        public static int Alizarin { get { return (231 << 16) + (76 << 8) + (60); } }
        public static int Pomegranate { get { return (192 << 16) + (57 << 8) + (43); } }
        public static int Amethyst { get { return (155 << 16) + (89 << 8) + (182); } }
        public static int Wisteria { get { return (142 << 16) + (68 << 8) + (173); } }
        public static int WetAsphalt { get { return (52 << 16) + (73 << 8) + (94); } }
        public static int MidnightBlue { get { return (44 << 16) + (62 << 8) + (80); } }
        public static int FadedPOster { get { return (129 << 16) + (236 << 8) + (236); } }
        public static int GreenDarnerTail { get { return (116 << 16) + (185 << 8) + (255); } }
        public static int ShyMoment { get { return (162 << 16) + (155 << 8) + (254); } }
        public static int Beekeeper { get { return (246 << 16) + (229 << 8) + (141); } }
        public static int SpicedNectarine { get { return (255 << 16) + (190 << 8) + (118); } }



    }
}
