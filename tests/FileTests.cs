using System;
using System.ComponentModel;
using System.IO;
using System.Windows.Forms;
using NUnit.Framework;

namespace Dralarel.FrequencyMemoryEditor.Tests
{
    [TestFixture, RequiresSTA]
    internal class FileTests : FormTestBase
    {
        private string fileName;

        [SetUp]
        public void NameFile()
        {
            fileName = Path.Combine(Path.GetTempPath(), "fme-test-" + Guid.NewGuid().ToString("N") + ".xml");
        }

        [TearDown]
        public void DeleteFile()
        {
            File.Delete(fileName);
        }

        private void SaveAs()
        {
            ((SaveFileDialog)Field(form, "saveFileDialog")).FileName = fileName;
            Invoke(form, "saveFileDialog_FileOk", null, new CancelEventArgs());
        }

        private void Open(string name)
        {
            ((OpenFileDialog)Field(form, "openFileDialog")).FileName = name;
            Invoke(form, "openFileDialog_FileOk", null, new CancelEventArgs());
            Application.DoEvents();
        }

        [Test]
        public void StartShowsTheBlankTableOfGeneralMemories()
        {
            Assert.AreEqual(180, form.K3MEDataSet.FrequencyMemory.Rows.Count);
            Assert.AreEqual(100, grid.Rows.Count);
            Assert.AreEqual("07", grid.Rows[7].Cells["gridColumnDisplayID"].Value);
            Assert.AreEqual("Frequency Memory Editor", form.Text);
        }

        [Test]
        public void SaveNewOpenBringsTheMemoriesBack()
        {
            Type(3, "gridColumnVfoA", "14.195");
            Type(3, "gridColumnLabel", "DX");
            SaveAs();
            Click("File", "New");
            Assert.AreEqual(0M, Memory(3).GetVfoA());
            Open(fileName);
            Assert.AreEqual(14.195M, Memory(3).GetVfoA());
            Assert.AreEqual("DX", Memory(3).GetLabel());
            StringAssert.EndsWith(Path.GetFileName(fileName), form.Text);
        }
    }
}
