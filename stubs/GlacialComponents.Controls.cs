// Plain stand-in of the GlacialComponents.Controls list (GlacialList): a details ListView that shows its columns and items.
using System.Drawing;
using System.Windows.Forms;

namespace GlacialComponents.Controls
{
	public enum GLActivatedEmbeddedTypes { None }
	public enum GLControlStyles { Normal }
	public enum GLGridLines { gridBoth }
	public enum GLGridLineStyles { gridSolid }
	public enum GLGridTypes { gridOnExists }
	public enum SortTypes { None }

	public class GlacialList : ListView
	{
		public GlacialList()
		{
			View = View.Details;
		}

		public bool AllowColumnResize { get; set; }
		public bool AllowMultiselect { get { return MultiSelect; } set { MultiSelect = value; } }
		public Color AlternateBackground { get; set; }
		public bool AlternatingColors { get; set; }
		public bool AutoHeight { get; set; }
		public bool BackgroundStretchToFit { get; set; }
		public GLControlStyles ControlStyle { get; set; }
		public Color GridColor { get; set; }
		/// <summary>
		/// Unlike GlacialList, which keeps the grid-line setting it is given, this stub ignores the
		/// value: reading always gives gridBoth, and any set turns the ListView's grid lines on.
		/// </summary>
		public new GLGridLines GridLines { get { return GLGridLines.gridBoth; } set { base.GridLines = true; } }
		public GLGridLineStyles GridLineStyle { get; set; }
		public GLGridTypes GridTypes { get; set; }
		public int HeaderHeight { get; set; }
		public bool HeaderVisible { get { return HeaderStyle != ColumnHeaderStyle.None; } set { HeaderStyle = value ? ColumnHeaderStyle.Clickable : ColumnHeaderStyle.None; } }
		public bool HeaderWordWrap { get; set; }
		public bool HotColumnTracking { get; set; }
		public bool HotItemTracking { get; set; }
		public Color HotTrackingColor { get; set; }
		public bool HoverEvents { get; set; }
		public int HoverTime { get; set; }
		public ImageList ImageList { get { return SmallImageList; } set { SmallImageList = value; } }
		public int ItemHeight { get; set; }
		public bool ItemWordWrap { get; set; }
		public bool Selectable { get; set; }
		public Color SelectedTextColor { get; set; }
		public Color SelectionColor { get; set; }
		public bool ShowBorder { get; set; }
		public bool ShowFocusRect { get; set; }
		public SortTypes SortType { get; set; }
		public Color SuperFlatHeaderColor { get; set; }
	}

	public class GLColumn : ColumnHeader
	{
		public GLActivatedEmbeddedTypes ActivatedEmbeddedType { get; set; }
		public bool CheckBoxes { get; set; }
		public bool NumericSort { get; set; }
		public ContentAlignment TextAlignment { get; set; }
	}

	public class GLItem : ListViewItem
	{
		public Color RowBorderColor { get; set; }
		public int RowBorderSize { get; set; }
	}

	public class GLSubItem : ListViewItem.ListViewSubItem
	{
		public bool Checked { get; set; }
		public bool ForceText { get; set; }
		public HorizontalAlignment ImageAlignment { get; set; }
		public int ImageIndex { get; set; }
	}
}
