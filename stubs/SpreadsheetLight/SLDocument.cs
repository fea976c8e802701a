// Stand-in for SpreadsheetLight's SLDocument (not served here): keeps the cells and column widths
// the program sets and saves them as one worksheet of a real .xlsx through DocumentFormat.OpenXml.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using DocumentFormat.OpenXml;
using DocumentFormat.OpenXml.Packaging;
using DocumentFormat.OpenXml.Spreadsheet;

namespace SpreadsheetLight
{
    public class SLDocument
    {
        private readonly SortedDictionary<int, SortedDictionary<int, object>> filas = new();
        private readonly SortedDictionary<int, double> anchos = new();

        /// <summary>Sets the cell at row and column (both from 1); numbers and booleans stay numbers.</summary>
        public bool SetCellValue(int row, int col, object valor)
        {
            // This stub checks only the lower bound. SpreadsheetLight also returns false for a row
            // past 1048576 or a column past 16384.
            if (row < 1 || col < 1) return false;
            if (!filas.TryGetValue(row, out var fila)) filas[row] = fila = new SortedDictionary<int, object>();
            fila[col] = valor;
            return true;
        }

        public bool SetColumnWidth(int col, double ancho)
        {
            if (col < 1) return false;
            anchos[col] = ancho;
            return true;
        }

        public void SaveAs(string path)
        {
            using var documento = SpreadsheetDocument.Create(path, SpreadsheetDocumentType.Workbook);
            var libro = documento.AddWorkbookPart();
            libro.Workbook = new Workbook();
            var hoja = libro.AddNewPart<WorksheetPart>();
            var worksheet = new Worksheet();
            if (anchos.Count > 0)
            {
                worksheet.Append(new Columns(anchos.Select(a => new Column { Min = (uint)a.Key, Max = (uint)a.Key, Width = a.Value, CustomWidth = true })));
            }
            var datos = new SheetData();
            foreach (var fila in filas)
            {
                var row = new Row { RowIndex = (uint)fila.Key };
                foreach (var celda in fila.Value)
                {
                    row.Append(Celda(NombreColumna(celda.Key) + fila.Key, celda.Value));
                }
                datos.Append(row);
            }
            worksheet.Append(datos);
            hoja.Worksheet = worksheet;
            libro.Workbook.AppendChild(new Sheets(new Sheet { Id = libro.GetIdOfPart(hoja), SheetId = 1, Name = "Sheet1" }));
        }

        private static Cell Celda(string referencia, object valor)
        {
            switch (valor)
            {
                case null:
                    return new Cell { CellReference = referencia };
                case bool b:
                    return new Cell { CellReference = referencia, DataType = CellValues.Boolean, CellValue = new CellValue(b ? "1" : "0") };
                case string s:
                    // The stub writes text inline in each cell, whereas SpreadsheetLight keeps
                    // strings in the workbook's shared string table.
                    return new Cell { CellReference = referencia, DataType = CellValues.InlineString, InlineString = new InlineString(new Text(s)) };
                case IConvertible n when valor is not char && valor is not DateTime:
                    return new Cell { CellReference = referencia, DataType = CellValues.Number, CellValue = new CellValue(n.ToString(CultureInfo.InvariantCulture)) };
                default:
                    return new Cell { CellReference = referencia, DataType = CellValues.InlineString, InlineString = new InlineString(new Text(Convert.ToString(valor, CultureInfo.InvariantCulture))) };
            }
        }

        private static string NombreColumna(int col)
        {
            string nombre = "";
            for (; col > 0; col = (col - 1) / 26)
            {
                nombre = (char)('A' + (col - 1) % 26) + nombre;
            }
            return nombre;
        }
    }
}
