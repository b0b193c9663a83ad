/*
 * Pairs a link's visible text with its link data string.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
namespace NORTENO.Helper
{
    public class Hyperlinks
    {
        public string LinkVisibleText { get; set; }
        public string LinkData { get; set; }
    }
}
