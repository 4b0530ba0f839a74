/*
 * Declares a two-value enumeration whose members are Average and Fix.
 */
using System.Windows.Forms;
using Cyotek.Windows.Forms;
using System.Windows.Forms.DataVisualization.Charting;

namespace FenneVan.StaticAccuracy
{
	public enum CenterTypes
	{
		Average,
		Fix
	}
}
