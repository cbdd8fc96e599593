// Plain stand-in of the Joaqs.UI controls library (XP-style WinForms controls): standard controls under its names.
using System.Windows.Forms;

namespace Joaqs.UI
{
	public class XpButton : Button { }
	public class XpCheckBox : CheckBox { }
	public class XpComboBox : ComboBox { }
	public class XpDateTimePicker : DateTimePicker { }
	public class XpRadioButton : RadioButton { }
	public class XpTextBox : TextBox { }
	public class InputTextBox : TextBox
	{
		public bool AllowPaste { get; set; }
	}
}
