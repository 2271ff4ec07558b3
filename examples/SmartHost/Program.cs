// The host's part of SmartFB (the application server SmartAS loads it): create SmartFB, call the method named on the
// command line with the given arguments and print what comes back. The connection files beside this program
// (dbor.txt, dbcl.txt, dbstr.txt, Bin/SmartAS.ini) say which Firebird databases SmartFB works on.
using System;
using System.Collections;
using System.Data;
using System.Globalization;
using System.Linq;
using System.Reflection;
using Smart;

static class Program
{
    /// <summary>
    /// Takes the first public instance method of SmartFB that has the given name and argument
    /// count, so overloads with the same count can't be told apart. Returns 1 for bad usage or no
    /// match, 2 when the method throws, and 0 otherwise.
    /// </summary>
    static int Main(string[] args)
    {
        if (args.Length == 0)
        {
            Console.Error.WriteLine("usage: SmartHost <SmartFB method> [arguments...]   (a Hashtable is KEY=VALUE;KEY=VALUE, \"null\" passes null)");
            return 1;
        }
        MethodInfo method = typeof(SmartFB).GetMethods(BindingFlags.Public | BindingFlags.Instance)
            .FirstOrDefault(m => m.Name == args[0] && m.GetParameters().Length == args.Length - 1);
        if (method == null)
        {
            Console.Error.WriteLine("SmartFB has no public method " + args[0] + " taking " + (args.Length - 1) + " arguments");
            return 1;
        }
        ParameterInfo[] parameters = method.GetParameters();
        object[] values = new object[parameters.Length];
        for (int i = 0; i < parameters.Length; i++)
            values[i] = Argument(args[i + 1], parameters[i].ParameterType);
        object result;
        try
        {
            // A new SmartFB is made for the call; exceptions thrown inside the method arrive
            // wrapped in TargetInvocationException, so its inner message is printed.
            result = method.Invoke(new SmartFB(), values);
        }
        catch (TargetInvocationException e)
        {
            Console.Error.WriteLine(e.InnerException.Message);
            return 2;
        }
        Print(result);
        return 0;
    }

    static object Argument(string text, Type type)
    {
        // The literal text null gives null whatever the parameter type, so a string parameter
        // can't receive the word itself.
        if (text == "null") return null;
        if (type == typeof(Hashtable))
        {
            Hashtable h = new Hashtable();
            // Example: "A=1;B=x=y;C" gives A→"1", B→"x=y" (split only at the first =) and C→"".
            // Empty pieces from ";;" are dropped, and a repeated key keeps its last value.
            foreach (string pair in text.Split(new[] { ';' }, StringSplitOptions.RemoveEmptyEntries))
            {
                string[] kv = pair.Split(new[] { '=' }, 2);
                h[kv[0]] = kv.Length > 1 ? kv[1] : "";
            }
            return h;
        }
        // Uses the invariant culture, so decimals take a point; a type that Convert.ChangeType
        // can't produce from a string throws here.
        return Convert.ChangeType(text, type, CultureInfo.InvariantCulture);
    }

    static void Print(object result)
    {
        // Prints a header row of column names, then one tab-separated line per row.
        if (result is DataTable table)
        {
            Console.WriteLine(string.Join("\t", table.Columns.Cast<DataColumn>().Select(c => c.ColumnName)));
            foreach (DataRow row in table.Rows)
                Console.WriteLine(string.Join("\t", row.ItemArray.Select(v => Convert.ToString(v, CultureInfo.InvariantCulture))));
        }
        else if (result is Hashtable hash)
        {
            // Keys are sorted by their text so the output order is stable.
            foreach (string key in hash.Keys.Cast<object>().Select(k => k.ToString()).OrderBy(k => k))
                Console.WriteLine(key + "=" + Convert.ToString(hash[key], CultureInfo.InvariantCulture));
        }
        else
        {
            Console.WriteLine(result == null ? "(null)" : Convert.ToString(result, CultureInfo.InvariantCulture));
        }
    }
}
