// Stand-in for DevExpress (not served here): the table layout definitions (rows and columns with pixel or star
// lengths) that a tile item uses to place its elements. Written from the calls in src/, built on WinForms.
using System.Collections.Generic;

namespace DevExpress.XtraEditors.TableLayout
{
    public enum TableDefinitionLengthType { Pixel, Star }

    public struct TableDefinitionLength
    {
        public TableDefinitionLength(double value, TableDefinitionLengthType type) { Value = value; Type = type; }
        public double Value { get; set; }
        public TableDefinitionLengthType Type { get; set; }
    }

    public class TableColumnDefinition
    {
        public TableDefinitionLength Length { get; set; } = new TableDefinitionLength(1, TableDefinitionLengthType.Star);
    }

    public class TableRowDefinition
    {
        public TableDefinitionLength Length { get; set; } = new TableDefinitionLength(1, TableDefinitionLengthType.Star);
    }

    public class TableColumnDefinitionCollection : List<TableColumnDefinition> { }

    public class TableRowDefinitionCollection : List<TableRowDefinition> { }

    internal static class TableLengths
    {
        /// <summary>Splits a total size among definitions: pixel lengths first, the rest by star weight.</summary>
        public static int[] Split(IList<TableDefinitionLength> lengths, int total)
        {
            int n = lengths.Count;
            var sizes = new int[n];
            if (n == 0) return sizes;
            double fixedSum = 0, stars = 0;
            foreach (var l in lengths) { if (l.Type == TableDefinitionLengthType.Pixel) fixedSum += l.Value; else stars += l.Value; }
            double rest = System.Math.Max(0, total - fixedSum);
            for (int i = 0; i < n; i++)
                sizes[i] = (int)(lengths[i].Type == TableDefinitionLengthType.Pixel ? lengths[i].Value : stars > 0 ? rest * lengths[i].Value / stars : 0);
            return sizes;
        }
    }
}
