// Plain stand-in of the SMK_Colections library (SMK_EditListView): a ListView holding the combo boxes its cells are edited with.
using System.Windows.Forms;

namespace SMK_Colections
{
	public class SMK_EditListView : ListView
	{
		public ComboBox cmbBoxMasina = new ComboBox();
		public ComboBox cmbBoxSofer = new ComboBox();
		public ComboBox cmbBoxEveniment1 = new ComboBox();
		public ComboBox cmbBoxEveniment2 = new ComboBox();
		public ComboBox cmbBoxEveniment3 = new ComboBox();
		public ComboBox cmbBoxHarta = new ComboBox();
	}
}
