// Stand-in for the CSVTool asset: a small CSV reader with only the members TaskController calls.
// Cells are split on commas and lines; a quoted cell may hold commas, line breaks and doubled quotes.
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace CSVTool
{
    public class Cell
    {
        public string Value;
        public int Row, Column;
        public bool AsBool { get { return bool.Parse(Value.Trim()); } }
        public int AsInt { get { return int.Parse(Value.Trim()); } }
        public T GetAsEnum<T>() where T : struct { return System.Enum.Parse<T>(Value.Trim()); }
    }

    public class CSV
    {
        readonly List<List<Cell>> rows = new List<List<Cell>>();

        public void Parse(string text)
        {
            rows.Clear();
            var row = new List<Cell>();
            var value = new StringBuilder();
            bool quoted = false;
            void EndCell()
            {
                row.Add(new Cell { Value = value.ToString(), Row = rows.Count, Column = row.Count });
                value.Clear();
            }
            for (int i = 0; i < text.Length; i++)
            {
                char c = text[i];
                if (quoted && c == '"' && i + 1 < text.Length && text[i + 1] == '"')
                    value.Append(text[++i]);
                else if (c == '"')
                    quoted = !quoted;
                else if (quoted || c != ',' && c != '\n' && c != '\r')
                    value.Append(c);
                else if (c == ',')
                    EndCell();
                else if (c == '\n')
                {
                    EndCell();
                    rows.Add(row);
                    row = new List<Cell>();
                }
            }
            if (value.Length > 0 || row.Count > 0)
            {
                EndCell();
                rows.Add(row);
            }
        }

        // The first cell, row by row, that holds the value; null when none does.
        public Cell FindFirst(string value)
        {
            return rows.SelectMany(r => r).FirstOrDefault(c => c.Value == value);
        }

        public List<Cell> GetRowByCell(Cell cell, bool afterCell)
        {
            return rows[cell.Row].Skip(afterCell ? cell.Column + 1 : 0).ToList();
        }
    }
}
