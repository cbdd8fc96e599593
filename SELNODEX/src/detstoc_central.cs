using System;
using System.Windows.Forms;

namespace SELNODEX
{
	/// <summary>
	/// Stored objects of a "Stoc" property of a central point, the same window as detstoc.
	/// </summary>
	public class detstoc_central : detstoc
	{
		public detstoc_central(Edit_puncte_centrale parinte) : base(parinte)
		{
		}
	}
}
