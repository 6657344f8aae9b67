/*
 * Checks the file and text helpers: a second write appends a line, reading a missing file answers
 * null, and the numeric check and the Turkish character helpers give the results shown.
 */
using System.IO;
using BRADAVAN.IO;
using BRADAVAN.Text;
using Xunit;

namespace BRADAVAN.Tests
{
    public class LibraryTests
    {
        [Fact]
        public void FileProcessorWritesAppendsAndReads()
        {
            string path = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            FileProcessor.WriteDataToFile("bir", path);
            FileProcessor.WriteDataToFile("iki", path);
            Assert.Equal(new[] { "bir", "iki" }, File.ReadAllLines(path));
            Assert.Equal(File.ReadAllBytes(path), FileProcessor.FileToByteArray(path));
            File.Delete(path);
            // After the file is deleted, FileToByteArray answers null rather than throwing.
            Assert.Null(FileProcessor.FileToByteArray(path));
        }

        [Fact]
        public void TextProcessorChecksAndReplaces()
        {
            Assert.True(TextProcessor.IsNumeric("2009"));
            Assert.False(TextProcessor.IsNumeric("20a9"));
            Assert.False(TextProcessor.IsNumeric(""));
            // RemoveTRSpecificCharacters drops Turkish letters instead of replacing them, so
            // "Çalış" keeps only "al".
            Assert.Equal("al", TextProcessor.RemoveTRSpecificCharacters("Çalış"));
            Assert.Equal("Calis Ogrenci", TextProcessor.ReplaceTRCharactersWithEN("Çalış Öğrenci"));
        }
    }
}
