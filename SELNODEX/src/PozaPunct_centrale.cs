using System;
using System.Windows.Forms;

namespace SELNODEX
{
	/// <summary>
	/// Tile of ListaPuncte_centrale, the same as the tile of ListaPuncte.
	/// </summary>
	public class PozaPunct_centrale : PozaPunct
	{
		public PozaPunct_centrale(ListaPuncte_centrale parinte) : base(parinte)
		{
		}
	}
}
