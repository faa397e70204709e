/*
 * Checks that InputSourceList.ResolveAgainstInputSource replaces {Name} tokens with values read
 * from four kinds of input source. The sources are an XPath into an XML file, a key in an
 * app.config section, a literal value and a system.cfg file.
 */
using System.IO;
using Syrinex.Install;
using Xunit;

public class InputSourceTests
{
    /// <summary>
    /// Arguments are given as "Name|Value": the name is the text before the first bar and the value
    /// the text up to any second bar. Text without a bar throws IndexOutOfRangeException.
    /// </summary>
    private static InputSource Source(string name, InputType type, params string[] arguments)
    {
        var source = new InputSource { Name = name, Type = type };
        foreach (string argument in arguments)
        {
            source.Arguments.Add(new InputSourceArgument { Name = argument.Split('|')[0], Value = argument.Split('|')[1] });
        }
        return source;
    }

    [Fact]
    public void ValuesComeFromXmlAppConfigAndLiterals()
    {
        string folder = Path.Combine(Path.GetTempPath(), "inputsource-" + Path.GetRandomFileName());
        Directory.CreateDirectory(folder);
        File.WriteAllText(Path.Combine(folder, "app.exe.config"), "<configuration><appSettings><add key='Server' value='appserver' /></appSettings></configuration>");
        File.WriteAllText(Path.Combine(folder, "app.exe"), "");
        File.WriteAllText(Path.Combine(folder, "data.xml"), "<data><dir>logs</dir></data>");
        File.WriteAllText(Path.Combine(folder, "system.cfg"), "SERVER.A= host1:80\n");
        // The expected text shows several rules. Tokens match names ignoring case ({app} finds
        // App). A SystemCFG line "SERVER.A= host1:80" yields SERVER.A=host1, with the space and
        // port dropped. {Other}, which has no source, stays as written.
        var sources = new InputSourceList
        {
            Source("Xml", InputType.XmlFile, $"FilePath|{folder}/data.xml", "XPath|/data/dir"),
            Source("App", InputType.AppConfig, $"FilePath|{folder}/app.exe.config", "Section|appSettings", "Key|Server"),
            Source("Fixed", InputType.Literal, "Key|42"),
            Source("Cfg", InputType.SystemCFG, $"FilePath|{folder}/system.cfg"),
        };

        // Web.config sources are left out: Mono's OpenMappedWebConfiguration ignores the mapped folder.
        Assert.Equal("logs appserver 42 SERVER.A=host1 {Other}", sources.ResolveAgainstInputSource("{Xml} {app} {Fixed} {Cfg} {Other}"));
    }
}
