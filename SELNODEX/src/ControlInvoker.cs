using System.Windows.Forms;

namespace SELNODEX
{
	/// <summary>
	/// Lets a worker thread update a form: each call runs on the form's UI thread and returns
	/// when it is done.
	/// </summary>
	public class ControlInvoker
	{
		private Form forma;

		public ControlInvoker(Form forma)
		{
			this.forma = forma;
		}

		internal void Invoke(MethodCallInvoker metoda, params object[] argumente)
		{
			forma.Invoke(metoda, new object[] { argumente });
		}
	}
}
