/*
 * Holds one uiautomator node; UIAutomator sets each property by reflection from the XML attribute
 * of the same name with hyphens dropped and case ignored, so content-desc fills ContentDesc.
 */
namespace CSADB
{
    /// <summary>
    /// One node of uiautomator's layout, its attributes as properties.
    /// </summary>
    public class AndroidUI
    {
        public int Index { get; set; }
        public string Text { get; set; }
        public string ResourceId { get; set; }
        public string Class { get; set; }
        public string Package { get; set; }
        public string ContentDesc { get; set; }
        public bool Checkable { get; set; }
        public bool Checked { get; set; }
        public bool Clickable { get; set; }
        public bool Enabled { get; set; }
        public bool Focusable { get; set; }
        public bool Focused { get; set; }
        public bool Scrollable { get; set; }
        public bool LongClickable { get; set; }
        public bool Password { get; set; }
        public bool Selected { get; set; }
        /// <summary>
        /// Raw text such as "[100,400][980,500]"; Search averages its four numbers into a centre
        /// point.
        /// </summary>
        public string Bounds { get; set; }
    }
}
