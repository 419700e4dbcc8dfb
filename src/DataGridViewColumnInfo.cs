/*
 * Holds one grid column's settings as plain values: name, header text, display position, width,
 * visibility, content alignment, a system-column flag and a format string. Each property only
 * stores and returns its backing field, with no checks, and nothing here reads from or changes a
 * grid.
 */
using System.Windows.Forms;

namespace BelteTia
{
    public class DataGridViewColumnInfo
    {
        /// <summary>
        /// Leaves every property at its default: strings null, numbers zero, flags false and
        /// alignment NotSet.
        /// </summary>
        public DataGridViewColumnInfo() { }

        /// <summary>
        /// The index argument becomes DisplayIndex, and Format is not among the arguments, so it
        /// stays null until it is set.
        /// </summary>
        public DataGridViewColumnInfo(string name, string headerText, int index, int width, bool visible, DataGridViewContentAlignment alignment, bool isSystemColumn)
        {
            Name = name;
            HeaderText = headerText;
            DisplayIndex = index;
            ContentAlignment = alignment;
            Visible = visible;
            IsSystemColumn = isSystemColumn;
            Width = width;
        }

        private string _Name;
        public string Name
        {
            get { return _Name; }
            set { _Name = value; }
        }

        private string _HeaderText;
        public string HeaderText
        {
            get { return _HeaderText; }
            set { _HeaderText = value; }
        }

        private int _DisplayIndex;
        public int DisplayIndex
        {
            get { return _DisplayIndex; }
            set { _DisplayIndex = value; }
        }

        private bool _Visible;
        public bool Visible
        {
            get { return _Visible; }
            set { _Visible = value; }
        }

        private bool _IsSystemColumn;
        public bool IsSystemColumn
        {
            get { return _IsSystemColumn; }
            set { _IsSystemColumn = value; }
        }

        private DataGridViewContentAlignment _ContentAlignment;
        public DataGridViewContentAlignment ContentAlignment
        {
            get { return _ContentAlignment; }
            set { _ContentAlignment = value; }
        }

        private int _Width;
        public int Width
        {
            get { return _Width; }
            set { _Width = value; }
        }

        /// <summary>
        /// Neither constructor assigns this, so only the setter gives it a value.
        /// </summary>
        private string _Format;
        public string Format
        {
            get { return _Format; }
            set { _Format = value; }
        }
    }
}
