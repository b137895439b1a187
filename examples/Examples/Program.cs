using System;
using System.Linq;
using System.Reflection;

namespace Examples
{
    /// <summary>
    /// Runs one part's example: `Examples <Part> [args...]` calls the static Run(string[]) of the class
    /// named <Part>Example in this assembly, with the arguments after the part's name.
    /// </summary>
    internal static class Program
    {
        private static int Main(string[] args)
        {
            var examples = typeof(Program).Assembly.GetTypes().Where(t => t.Name.EndsWith("Example")).ToList();
            Type example = args.Length > 0 ? examples.FirstOrDefault(t => t.Name == args[0] + "Example") : null;
            if (example == null)
            {
                Console.Error.WriteLine("usage: Examples <Part> [args...]; parts: " +
                    string.Join(", ", examples.Select(t => t.Name.Substring(0, t.Name.Length - "Example".Length)).OrderBy(n => n)));
                return 2;
            }
            MethodInfo run = example.GetMethod("Run", BindingFlags.Public | BindingFlags.Static);
            return (int)run.Invoke(null, new object[] { args.Skip(1).ToArray() });
        }
    }
}
