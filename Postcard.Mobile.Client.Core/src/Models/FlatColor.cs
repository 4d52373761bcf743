/*
 * Names a fixed palette of colours as static integer properties written in hexadecimal. White is
 * 0xffffff and Black is 0x000000.
 */
namespace Postcard.Mobile.Client.Core.Models
{
    public static class FlatColor
    {
        /// <summary>
        /// Each getter is expression-bodied and returns the same literal on every call. Every value
        /// stays below 0x1000000, so the top byte is always zero.
        /// </summary>
        public static int White => 0xffffff;
        public static int Black => 0x000000;
        public static int BlackPearl => 0x1e272e;
        public static int RaisinBlack => 0x262626;
        public static int OuterSpace => 0x2E3131;
        public static int DraculaOrchid => 0x2D3436;

        /// <summary>
        /// Blank lines split the palette into runs of related tones. The order of declarations has
        /// no effect on the values.
        /// </summary>
        public static int Clouds => 0xecf0f1;
        public static int Silver => 0xBDC3C7;
        public static int Concrete => 0x95a5a6;
        public static int Asbestos => 0x7f8c8d;

        public static int Turquoise => 0x1abc9c;
        public static int GreenSea => 0x16a085;

        public static int SunFlower => 0xf1c40f;
        public static int Orange => 0xf39c12;
        public static int Carrot => 0xe67e22;
        public static int Pumpkin => 0xd35400;

        public static int Emerald => 0x2ecc71;
        public static int Nephritis => 0x27ae60;

        public static int PeterRiver => 0x3498db;
        public static int BelizeHole => 0x2980b9;

        public static int Alizarin => 0xe74c3c;
        public static int Pomegranate => 0xc0392b;

        public static int Amethyst => 0x9b59b6;
        public static int Wisteria => 0x8e44ad;

        public static int WetAsphalt => 0x34495e;
        public static int MidnightBlue => 0x2c3e50;

        /// <summary>
        /// Because these are static properties rather than const fields, they cannot be used where
        /// a compile-time constant is required, such as switch case labels or attribute arguments.
        /// </summary>
        public static int FadedPOster => 0x81ECEC;
        public static int GreenDarnerTail => 0x74B9FF;
        public static int ShyMoment => 0xA29BFE;
        public static int Beekeeper => 0xF6E58D;
        public static int SpicedNectarine => 0xFFBE76;
    }
}
