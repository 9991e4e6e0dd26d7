/*
 * Runs the separately built Dijkstra console program as a child dotnet process, writes a scripted
 * input to its standard input and checks the text it prints. Each input gives the vertex count,
 * the edge count, the edges as triples, the source, then the targets to ask for, ended by -1.
 */
using System.Diagnostics;
using System.IO;
using Xunit;

public class DijkstraTests
{
    static string Run(string input)
    {
        // Dijkstra.dll is expected in the same folder as the test assembly.
        var dll = Path.Combine(Path.GetDirectoryName(typeof(DijkstraTests).Assembly.Location), "Dijkstra.dll");
        var psi = new ProcessStartInfo("dotnet", "\"" + dll + "\"")
        {
            RedirectStandardInput = true, RedirectStandardOutput = true, UseShellExecute = false
        };
        using (var p = Process.Start(psi))
        {
            p.StandardInput.Write(input);
            // Closing stdin ends the input. Reading all of the output before WaitForExit stops a
            // full output pipe from blocking the child.
            p.StandardInput.Close();
            string output = p.StandardOutput.ReadToEnd();
            p.WaitForExit();
            return output;
        }
    }

    [Fact]
    public void PrintsShortestLengthsAndPaths()
    {
        // 4 vertices; 0-1:4, 0-2:1, 2-1:2, 1-3:5; source 0; ask for 3, then leave.
        string output = Run("4\n4\n0\n1\n4\n0\n2\n1\n2\n1\n2\n1\n3\n5\n0\n3\n-1\n");
        // From source 0: vertex 2 is at 1, vertex 1 is at 1 + 2 = 3 (beating the direct 4), and
        // vertex 3 is at 3 + 5 = 8.
        Assert.Contains("0     True\n3     True\n1     True\n8     True\n", output.Replace("\r", ""));
        Assert.Contains("3 <- 1 <- 2 <- 0", output);
        Assert.Contains("Distance: 8", output);
    }

    [Fact]
    public void NonNumberIsReadAsZero()
    {
        // "two" for the edge length reads as 0, as GameUtil.IntParse answers.
        string output = Run("2\n1\n0\n1\ntwo\n0\n1\n-1\n");
        Assert.Contains("距离：0", output);
        Assert.Contains("Distance: 0", output);
    }
}
