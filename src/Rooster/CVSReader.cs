/*
 * Turns CSV text into a column-by-row string grid: SplitCsvGrid splits on newlines, parses each
 * line with the SplitCsvLine regex, and DebugOutputGrid logs a grid with a bar after each cell.
 */
using UnityEngine;
using System;
using System.Linq;
using System.Text.RegularExpressions;

namespace Rooster {
	public class CVSReader {
		
		public static void DebugOutputGrid(string[,] grid)
		{
			string textOutput = string.Empty;
			for (int y = 0; y < grid.GetUpperBound(1); y++) {
				for (int x = 0; x < grid.GetUpperBound(0); x++) {
					
					textOutput += grid[x,y];
					textOutput += "|";
				}
				textOutput += "\n";
			}
			Debug.Log(textOutput);
		}
		
		public static string[,] SplitCsvGrid(string csvText)
	    {
	        string[] lines = csvText.Split("\n"[0]);
	        
	        // finds the max width of row
	        int width = 0;
	        for (int i = 0; i < lines.Length; i++)
	        {
	            string[] row = SplitCsvLine(lines[i]);
	            width = Mathf.Max(width, row.Length);
	        }
	        
	        // creates new 2D string grid to output to
	        string[,] outputGrid = new string[width + 1, lines.Length + 1];
	        for (int y = 0; y < lines.Length; y++)
	        {
	            string[] row = SplitCsvLine(lines[y]);
	            for (int x = 0; x < row.Length; x++) 
	            {
	                outputGrid[x, y] = row[x];
					
					// replaces "" with " in the output
					outputGrid[x, y] = outputGrid[x, y].Replace ("\"\"", "\""); 
	            }
	        }
	        
	        return outputGrid;
	    }
		
		public static string[] SplitCsvLine(string line)
		{
		    // Each match is a quoted field with its doubled quotes still in place, a run without
		    // commas or line breaks, or an empty field before a comma. ExplicitCapture makes the
		    // named x group number 1, so a,"b,c",,d yields a, b,c, an empty string and d.
		    return (from System.Text.RegularExpressions.Match m in System.Text.RegularExpressions.Regex.Matches(line,
		        @"(((?<x>(?=[,\r\n]+))|""(?<x>([^""]|"""")+)""|(?<x>[^,\r\n]+)),?)",
		        System.Text.RegularExpressions.RegexOptions.ExplicitCapture)
		            select m.Groups[1].Value).ToArray();
		}
	}
}
