/*
 * Checks the built program without running it. It loads WpfGL.exe from the src build output, reads
 * compiled XAML out of its WpfGL.g.resources, and reads the ThemeInfo attribute from its assembly
 * metadata. Baml turns one resource into searchable text, and both facts scan that text for type
 * and element names.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Reflection.Metadata;
using System.Reflection.PortableExecutable;
using System.Resources;
using System.Text;
using Xunit;

namespace WpfGL.Tests
{
    public class BuildOutputTests
    {
        // The program's build output, in the same configuration as these tests.
        static readonly string Exe = Path.GetFullPath(Path.Combine(AppContext.BaseDirectory, "..", "..", "..", "..",
            "src", "bin", new DirectoryInfo(AppContext.BaseDirectory).Parent.Name, "net48", "WpfGL.exe"));

        // A compiled XAML resource as text: the type and element names in BAML are plain strings.
        static string Baml(string name)
        {
            Assembly exe = Assembly.LoadFrom(Exe);
            using (var reader = new ResourceReader(exe.GetManifestResourceStream("WpfGL.g.resources")))
            {
                // Checking the key list first makes a missing resource fail here with the
                // available names, before GetResourceData is asked for it.
                Assert.Contains(name, reader.Cast<System.Collections.DictionaryEntry>().Select(e => (string)e.Key));
                reader.GetResourceData(name, out _, out byte[] data);
                // Decoding binary BAML as UTF-8 garbles its non-text bytes but keeps the ASCII
                // names whole, which is all Contains needs.
                return Encoding.UTF8.GetString(data);
            }
        }

        [Fact]
        public void MainWindowIsTheStartWindowAndHoldsTheControl()
        {
            string baml = Baml("mainwindow.baml");
            Assert.Contains("WpfGL.MainWindow", baml);
            Assert.Contains("WpfGL.OpenGLControl", baml);
        }

        [Fact]
        public void ControlTemplateHoldsTheD3DImageInTheAssemblysTheme()
        {
            string baml = Baml("themes/generic.baml");
            Assert.Contains("WpfGL.OpenGLControl", baml);
            Assert.Contains("System.Windows.Interop.D3DImage", baml);
            Assert.Contains("DXImage", baml);

            using (var pe = new PEReader(File.OpenRead(Exe)))
            {
                MetadataReader md = pe.GetMetadataReader();
                // The attribute is matched by its constructor's declaring type name, and the
                // constructor is cast to a member reference. Single fails if the attribute is
                // missing or appears twice.
                CustomAttribute themeInfo = md.GetAssemblyDefinition().GetCustomAttributes().Select(md.GetCustomAttribute)
                    .Single(a => md.GetString(md.GetTypeReference((TypeReferenceHandle)md.GetMemberReference((MemberReferenceHandle)a.Constructor).Parent).Name) == "ThemeInfoAttribute");
                // A custom attribute blob holds its prolog, then each constructor argument in
                // order, with enum arguments stored as their underlying 32-bit value.
                BlobReader value = md.GetBlobReader(themeInfo.Value);
                value.ReadUInt16(); // prolog
                Assert.Equal(0, value.ReadInt32()); // themeDictionaryLocation: None
                Assert.Equal(1, value.ReadInt32()); // genericDictionaryLocation: SourceAssembly
            }
        }
    }
}
