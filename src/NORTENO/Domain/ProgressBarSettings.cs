/*
 * Holds colour and theme strings for a progress bar; both start as null.
 */
namespace NORTENO.Domain
{
    public class ProgressBarSettings
    {
        public ProgressBarSettings()
        {

        }

        public string TitleForeColour { get; set; }
        public string ThemeBg { get; set; }
    }
}
