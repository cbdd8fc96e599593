/*
 * Declares the fields of a Windows Forms window class: internal state values that other types in
 * the assembly can read, plus private controls such as group boxes, labels, list views, column
 * headers, combo boxes, date pickers and buttons. The string fields georezeh and georeze and the
 * two string arrays start filled with empty strings, while every other reference field starts as
 * null until something assigns it. Because the class is declared partial, its methods and control
 * setup can sit in other declarations of the same class.
 */
using System.ComponentModel;
using System.Windows.Forms;
using MySQLDriverCS;
using Joaqs.UI;

namespace SELNODEX
{
	public partial class Programe_centrale : System.Windows.Forms.Form
	{
		/// <summary>
		/// These fields are internal, so any type in the assembly can assign them.
		/// </summary>
		internal string limbaj;
		internal int index_limbaj;
		internal FP parinte;
		/// <summary>
		/// Both start as empty strings rather than null, so string operations on them work before
		/// any assignment.
		/// </summary>
		internal string georezeh = "";
		internal string georeze = "";
		/// <summary>
		/// The field is not readonly, so this starting address holds only until some code assigns a
		/// new value.
		/// </summary>
		internal string server_selnodex = "http://203.0.113.10/gps";
		/// <summary>
		/// The array has exactly three slots, indexes 0 to 2, each starting as an empty string;
		/// index 3 throws IndexOutOfRangeException.
		/// </summary>
		internal string[] pb = new string[] { "", "", "" };
		/// <summary>
		/// Comes from MySQLDriverCS and has no initializer, so it is null until a connection object
		/// is assigned; using it before then throws NullReferenceException.
		/// </summary>
		internal MySQLConnection conexiune;
		/// <summary>
		/// Four slots, indexes 0 to 3, each starting empty; index 4 is out of range.
		/// </summary>
		internal string[] sbaza = new string[] { "", "", "", "" };
		/// <summary>
		/// Unlike georeze and georezeh, firma and upsloggeofpuncte have no initializer and start as
		/// null, so code reading them must allow for null rather than an empty string.
		/// </summary>
		internal string firma;
		internal string upsloggeofpuncte;
		
		
		/// <summary>
		/// Null until an instance is created and assigned.
		/// </summary>
		private ListViewSortManager poi_sortMgr1;
		
		/// <summary>
		/// The control fields from here on have no initializers, so each is null until a control
		/// object is assigned to it.
		/// </summary>
		private System.Windows.Forms.GroupBox groupBox32;
		private System.Windows.Forms.Label label68;
		private XpButton xpButton69;
		private XpDateTimePicker date_genfp;
		private System.Windows.Forms.GroupBox groupBox31;
		private XpDateTimePicker date_fp;
		private XpButton xpButton63;
		private XpButton xpButton64;
		private XpButton xpButton65;
		private XpButton xpButton66;
		private XpButton xpButton67;
		private System.Windows.Forms.ListView def_fp;
		private XpButton xpButton68;
		private System.Windows.Forms.Label label67;
		private XpDateTimePicker h_from2;
		private System.Windows.Forms.Label label19;
		private System.Windows.Forms.Label label71;
		private XpDateTimePicker h_to2;
		private System.Windows.Forms.ColumnHeader columnHeader477;
		private System.Windows.Forms.ColumnHeader columnHeader478;
		private System.Windows.Forms.ColumnHeader columnHeader479;
		private System.Windows.Forms.ColumnHeader columnHeader482;
		private System.Windows.Forms.ColumnHeader columnHeader483;
		private System.Windows.Forms.GroupBox groupBox30;
		private XpDateTimePicker h_from1;
		private System.Windows.Forms.Label label69;
		private System.Windows.Forms.Label label70;
		private XpDateTimePicker h_to1;
		private XpButton xpButton70;
		private XpComboBox temp_cbx_tfp;
		private System.Windows.Forms.Label label66;
		private XpButton xpButton60;
		private XpButton xpButton61;
		private XpButton selfp;
		private XpButton xpButton58;
		private XpButton xpButton59;
		private System.Windows.Forms.ListView temp_fp;
		private System.Windows.Forms.Label label63;
		private XpComboBox progs_group;
		private System.Windows.Forms.Label label64;
		private XpComboBox cars_group;
		private XpComboBox geofs_group;
		private System.Windows.Forms.Label label65;
		private XpDateTimePicker day1;
		private System.Windows.Forms.Label label18;
		private System.Windows.Forms.ColumnHeader columnHeader474;
		private System.Windows.Forms.ColumnHeader columnHeader475;
		private System.Windows.Forms.ColumnHeader columnHeader476;
		private System.Windows.Forms.ColumnHeader columnHeader480;
		private System.Windows.Forms.ColumnHeader columnHeader481;
		private System.Windows.Forms.GroupBox groupBox29;
		private System.Windows.Forms.Button button6;
		private System.Windows.Forms.Label label61;
		private XpComboBox def_cbx_progs;
		private XpButton xpButton52;
		/// <summary>
		/// This list view is internal while the other controls are private, so other types in the
		/// assembly can reach it and its items directly.
		/// </summary>
		internal System.Windows.Forms.ListView def_progs;
		private XpButton xpButton53;
		private XpButton xpButton54;
		private XpButton xpButton55;
		private XpButton xpButton56;
		private XpButton xpButton57;
		private System.Windows.Forms.Label label62;
		private System.Windows.Forms.ColumnHeader columnHeader465;
		private System.Windows.Forms.ColumnHeader columnHeader466;
		private System.Windows.Forms.ColumnHeader columnHeader467;
		private System.Windows.Forms.ColumnHeader columnHeader468;
		private System.Windows.Forms.ColumnHeader columnHeader469;
		private System.Windows.Forms.ColumnHeader columnHeader470;
		private System.Windows.Forms.ColumnHeader columnHeader471;
		private System.Windows.Forms.ColumnHeader columnHeader472;
		private System.Windows.Forms.ColumnHeader columnHeader473;
		private System.Windows.Forms.GroupBox groupBox28;
		private XpButton xpButton26;
		private XpComboBox temp_cbx_prog;
		private XpButton xpButton27;
		private System.Windows.Forms.Label label59;
		private System.Windows.Forms.ListView allpoints_p;
		private System.Windows.Forms.ListView temp_point_p;
		private XpButton xpButton47;
		private System.Windows.Forms.Label label60;
		private XpButton xpButton48;
		private XpButton xpButton49;
		private XpButton selp;
		private XpButton xpButton51;
		private System.Windows.Forms.ColumnHeader columnHeader432;
		private System.Windows.Forms.ColumnHeader columnHeader433;
		private System.Windows.Forms.ColumnHeader columnHeader434;
		private System.Windows.Forms.ColumnHeader columnHeader435;
		private System.Windows.Forms.ColumnHeader columnHeader444;
		private System.Windows.Forms.ColumnHeader columnHeader445;
		private System.Windows.Forms.ColumnHeader columnHeader446;
		private System.Windows.Forms.ColumnHeader columnHeader447;
		private System.Windows.Forms.ColumnHeader columnHeader448;
		private System.Windows.Forms.ColumnHeader columnHeader449;
		private System.Windows.Forms.ColumnHeader columnHeader450;
		private System.Windows.Forms.ColumnHeader columnHeader458;
		private System.Windows.Forms.ColumnHeader columnHeader459;
		private System.Windows.Forms.ColumnHeader columnHeader460;
		private System.Windows.Forms.ColumnHeader columnHeader461;
		private System.Windows.Forms.ColumnHeader columnHeader462;
		private System.Windows.Forms.ColumnHeader columnHeader463;
		private System.Windows.Forms.ColumnHeader columnHeader464;
		/// <summary>
		/// These four buttons are the XpButton type from Joaqs.UI like the others and are also null
		/// until assigned.
		/// </summary>
		private XpButton xpButton1;
		private XpButton xpButton62;
		private XpButton xpButton50;
		private XpButton xpButton71;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;
	}
}
