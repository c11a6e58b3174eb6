/*
 * Exposes embedded PNG images as Bitmap properties. Every get reads the manifest resource
 * Launcher.Resources.<name>.png and builds a new Bitmap, so each access returns a separate object.
 */
using System.Drawing;

namespace Launcher.Properties
{
    /// <summary>
    /// The program's images, embedded from the Resources folder and loaded by name. The art is
    /// missing: each image is a blank placeholder.
    /// </summary>
    internal static class Resources
    {
        private static Bitmap Load(string name)
        {
            // The stream stays open because GDI+ needs it for the Bitmap's lifetime. A name that
            // is not embedded gives a null stream, which makes the Bitmap constructor throw on
            // first access.
            return new Bitmap(typeof(Resources).Assembly.GetManifestResourceStream("Launcher.Resources." + name + ".png"));
        }

        /// <summary>
        /// Each property name is passed unchanged to Load, so it must match the embedded file name
        /// exactly.
        /// </summary>
        internal static Bitmap none { get { return Load("none"); } }
        internal static Bitmap party { get { return Load("party"); } }
        internal static Bitmap coinpokericonsmall { get { return Load("coinpokericonsmall"); } }
        internal static Bitmap ip { get { return Load("ip"); } }
        internal static Bitmap merge { get { return Load("merge"); } }
        internal static Bitmap ongame { get { return Load("ongame"); } }
        internal static Bitmap stars { get { return Load("stars"); } }
        internal static Bitmap abs { get { return Load("abs"); } }
        internal static Bitmap eeepoker { get { return Load("eeepoker"); } }
        internal static Bitmap win { get { return Load("win"); } }
        internal static Bitmap mic { get { return Load("mic"); } }
        internal static Bitmap wp { get { return Load("wp"); } }
        internal static Bitmap ggpoker { get { return Load("ggpoker"); } }
        internal static Bitmap sca { get { return Load("sca"); } }
        internal static Bitmap sit { get { return Load("sit"); } }
        internal static Bitmap snj { get { return Load("snj"); } }
        internal static Bitmap sesfrpt { get { return Load("sesfrpt"); } }
        internal static Bitmap headerBut { get { return Load("headerBut"); } }
        internal static Bitmap headerBut2 { get { return Load("headerBut2"); } }
    }
}
