// Stand-in for the vendor's installers, which can't be had: those of NorritroSpider and NorritroChecker and the
// launcher's own installer for its self-update. The server stand-in serves this program with a [Setup] section
// appended (AppId, AppName, AppVersion, Company, Folder, Exe). Run with any arguments (the launcher's /VERYSILENT ...),
// it installs into %LOCALAPPDATA%\..\LocalLow\{Company}\{Folder}, where the launcher's PathService looks, the product
// stand-in: {Exe}, a program whose FileVersion is AppVersion and which stays up until it is closed. It copies itself as
// unins000.exe into %LOCALAPPDATA%\{Company}\Uninstall\{Folder} (not the product folder: Mono cannot start a program
// from a path with the backslash of ..\LocalLow) and registers HKCU\...\Uninstall\NORRITRO_{AppId} with that as
// UninstallString; run as unins000.exe it removes both folders and the entry. It exits 0 when done, 1 when it fails,
// 2 without a [Setup].
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Reflection.Emit;
using System.Text;
using System.Threading;
using Microsoft.Win32;

internal static class Program
{
    private const string Marker = "\n[Setup]\n", Uninstaller = "unins000.exe";

    private static int Main()
    {
        string self = Assembly.GetEntryAssembly().Location;
        string text = Encoding.UTF8.GetString(File.ReadAllBytes(self));
        int at = text.LastIndexOf(Marker, StringComparison.Ordinal);
        if (at < 0)
        {
            Console.Error.WriteLine("No [Setup] section: this installer was not served for a product.");
            return 2;
        }
        var setup = text.Substring(at + Marker.Length).Split('\n').Select(l => l.Split(new[] { '=' }, 2))
            .Where(p => p.Length == 2).ToDictionary(p => p[0], p => p[1]);
        try
        {
            string local = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData);
            string dir = Path.Combine(local, @"..\LocalLow", setup["Company"], setup["Folder"]);
            string uninstaller = Path.Combine(local, setup["Company"], "Uninstall", setup["Folder"], Uninstaller);
            string key = @"SOFTWARE\Microsoft\Windows\CurrentVersion\Uninstall\NORRITRO_" + setup["AppId"];
            if (Path.GetFileName(self).Equals(Uninstaller, StringComparison.OrdinalIgnoreCase))
            {
                if (Directory.Exists(dir)) Directory.Delete(dir, true);
                Registry.CurrentUser.DeleteSubKeyTree(key, false);
                try { Directory.Delete(Path.GetDirectoryName(self), true); }
                catch (Exception) when (Environment.OSVersion.Platform == PlatformID.Win32NT)
                {
                    // Windows keeps this running uninstaller locked: its folder goes once it has exited.
                    Process.Start(new ProcessStartInfo("cmd.exe", $"/c ping -n 3 127.0.0.1 >nul & rd /s /q \"{Path.GetDirectoryName(self)}\"") { UseShellExecute = false, CreateNoWindow = true });
                }
                foreach (string parent in new[] { Path.GetDirectoryName(dir), Path.GetDirectoryName(Path.GetDirectoryName(self)) })
                    if (Directory.Exists(parent) && !Directory.EnumerateFileSystemEntries(parent).Any()) Directory.Delete(parent);
                return 0;
            }
            var version = new Version(setup["AppVersion"]);
            Directory.CreateDirectory(dir);
            WriteProduct(dir, setup["Exe"], setup["AppName"], setup["Company"], version);
            Directory.CreateDirectory(Path.GetDirectoryName(uninstaller));
            File.Copy(self, uninstaller, true);
            using (var entry = Registry.CurrentUser.CreateSubKey(key))
            {
                entry.SetValue("DisplayName", setup["AppName"]);
                entry.SetValue("DisplayVersion", version.ToString());
                entry.SetValue("Publisher", setup["Company"]);
                entry.SetValue("InstallLocation", dir);
                entry.SetValue("UninstallString", "\"" + uninstaller + "\"");
            }
            return 0;
        }
        catch (Exception e)
        {
            Console.Error.WriteLine(e.Message);
            return 1;
        }
    }

    /// <summary>Writes the product stand-in: an exe whose Main sleeps until the process is closed, with its version resource.</summary>
    private static void WriteProduct(string dir, string exe, string product, string company, Version version)
    {
        var assembly = AppDomain.CurrentDomain.DefineDynamicAssembly(
            new AssemblyName(Path.GetFileNameWithoutExtension(exe)) { Version = version }, AssemblyBuilderAccess.Save, dir);
        foreach (var (attribute, value) in new[] { (typeof(AssemblyFileVersionAttribute), version.ToString()),
            (typeof(AssemblyProductAttribute), product), (typeof(AssemblyCompanyAttribute), company) })
            assembly.SetCustomAttribute(new CustomAttributeBuilder(attribute.GetConstructor(new[] { typeof(string) }), new object[] { value }));
        assembly.DefineVersionInfoResource();

        var type = assembly.DefineDynamicModule(exe, exe).DefineType("Program", TypeAttributes.Abstract | TypeAttributes.Sealed);
        var main = type.DefineMethod("Main", MethodAttributes.Static, typeof(void), Type.EmptyTypes);
        var il = main.GetILGenerator();
        il.Emit(OpCodes.Ldc_I4, Timeout.Infinite);
        il.Emit(OpCodes.Call, typeof(Thread).GetMethod(nameof(Thread.Sleep), new[] { typeof(int) }));
        il.Emit(OpCodes.Ret);
        type.CreateType();
        assembly.SetEntryPoint(main, PEFileKinds.ConsoleApplication);
        assembly.Save(exe);
    }
}
