using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using Sample;
using Xunit;

namespace Recog.Tests
{
    public class ProcessorTests : IDisposable
    {
        private readonly string dir = Path.Combine(Path.GetTempPath(), "recog-tests-" + Guid.NewGuid().ToString("N"));
        private readonly List<string> images = new List<string>();

        public ProcessorTests()
        {
            Directory.CreateDirectory(dir);
            images.Add(MakeImage("page1.png", 40, 30));
            images.Add(MakeImage("page2.png", 64, 48));
        }

        private string MakeImage(string name, int w, int h)
        {
            string path = Path.Combine(dir, name);
            using (Bitmap bmp = new Bitmap(w, h)) { bmp.Save(path, System.Drawing.Imaging.ImageFormat.Png); }
            return path;
        }

        public void Dispose()
        {
            Directory.Delete(dir, true);
        }

        private string Recognise(string ext, string language, List<string> steps = null)
        {
            string result = Path.Combine(dir, "result" + ext);
            using (Processor processor = new Processor())
            {
                if (steps != null) processor.StepChangedEvent += steps.Add;
                processor.WarmUp();
                processor.ProcessEx(images, result, language);
            }
            Assert.True(File.Exists(result));
            return result;
        }

        private const string Page1 = "page1.png 40x30 English";
        private const string Page2 = "page2.png 64x48 English";

        [Fact]
        public void Txt_HoldsEachImagesNameAndSize()
        {
            List<string> steps = new List<string>();
            string text = File.ReadAllText(Recognise(".txt", "English", steps));
            Assert.Equal(Page1 + Environment.NewLine + Page2, text);
            Assert.Equal(new[] { "Loading engine...", "Adding images...", "Recognizing...", "Exporting..." }, steps);
        }

        [Theory]
        [InlineData("Auto", "English,ChinesePRC")]
        [InlineData("中文", "ChinesePRC")]
        public void Language_RecogNamesReachTheEngineAsItsOwn(string chosen, string engineLanguage)
        {
            string text = File.ReadAllText(Recognise(".txt", chosen));
            Assert.StartsWith("page1.png 40x30 " + engineLanguage + Environment.NewLine, text);
        }

        [Fact]
        public void UnknownFormat_ThrowsAndWritesNoResult()
        {
            string result = Path.Combine(dir, "result.bmp");
            using (Processor processor = new Processor())
            {
                Assert.Throws<NotSupportedException>(() => processor.ProcessEx(images, result, "English"));
            }
            Assert.False(File.Exists(result));
        }
    }
}
