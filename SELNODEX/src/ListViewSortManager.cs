using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace SELNODEX
{
	/// <summary>
	/// Sorts a ListView by the column whose header is clicked, comparing that column with the
	/// sorter type given for it. Clicking the sorted column again reverses the order. Built with
	/// SortOrder.None it leaves the rows as they are; otherwise it sorts them at once. The sort
	/// keeps the order of rows with equal keys, so sorting by one column and then another orders
	/// the rows by the pair.
	/// </summary>
	public class ListViewSortManager
	{
		private ListView lista;
		private Type[] sortari;
		private int coloana;
		private SortOrder ordine;

		public ListViewSortManager(ListView lista, Type[] sortari, int coloana, SortOrder ordine)
		{
			this.lista = lista;
			this.sortari = sortari;
			this.coloana = coloana;
			this.ordine = ordine;
			lista.ColumnClick += new ColumnClickEventHandler(this.lista_ColumnClick);
			if (ordine != SortOrder.None)
				sorteaza();
		}

		private void lista_ColumnClick(object sender, ColumnClickEventArgs e)
		{
			Sort(e.Column);
		}

		internal void Sort(int coloana)
		{
			// A column with no sorter type is not sortable.
			if (coloana >= sortari.Length)
				return;
			ordine = (coloana == this.coloana && ordine == SortOrder.Ascending) ? SortOrder.Descending : SortOrder.Ascending;
			this.coloana = coloana;
			sorteaza();
		}

		private void sorteaza()
		{
			ListViewSort sortare = (ListViewSort)Activator.CreateInstance(sortari[coloana]);
			sortare.coloana = coloana;
			ListViewItem[] randuri = new ListViewItem[lista.Items.Count];
			lista.Items.CopyTo(randuri, 0);
			randuri = (ordine == SortOrder.Descending ? randuri.OrderByDescending(r => r, sortare) : randuri.OrderBy(r => r, sortare)).ToArray();
			lista.BeginUpdate();
			lista.Items.Clear();
			lista.Items.AddRange(randuri);
			lista.EndUpdate();
		}
	}

	/// <summary>
	/// Compares two rows by the text of one column; the types below read that text as what the
	/// column holds. Text that does not parse counts as the smallest value.
	/// </summary>
	public abstract class ListViewSort : IComparer<ListViewItem>
	{
		internal int coloana;

		public int Compare(ListViewItem x, ListViewItem y)
		{
			return compara(x.SubItems[coloana].Text, y.SubItems[coloana].Text);
		}

		protected abstract int compara(string a, string b);
	}

	public class ListViewTextSort : ListViewSort
	{
		protected override int compara(string a, string b)
		{
			return string.Compare(a, b);
		}
	}

	public class ListViewInt32Sort : ListViewSort
	{
		protected override int compara(string a, string b)
		{
			int x, y;
			if (!int.TryParse(a, out x)) x = int.MinValue;
			if (!int.TryParse(b, out y)) y = int.MinValue;
			return x.CompareTo(y);
		}
	}

	public class ListViewDoubleSort : ListViewSort
	{
		protected override int compara(string a, string b)
		{
			double x, y;
			if (!double.TryParse(a, out x)) x = double.MinValue;
			if (!double.TryParse(b, out y)) y = double.MinValue;
			return x.CompareTo(y);
		}
	}

	public class ListViewDateSort : ListViewSort
	{
		protected override int compara(string a, string b)
		{
			DateTime x, y;
			DateTime.TryParse(a, out x);
			DateTime.TryParse(b, out y);
			return x.CompareTo(y);
		}
	}
}
