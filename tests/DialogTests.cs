using System.IO;
using System.Windows.Forms;
using Xunit;

namespace RentaZo.DocConverters.XML.Tests
{
    public class DialogTests : TempFolderTest
    {
        [Fact]
        public void NewFormatDialogOpensTheConfiguratorAndSavesTheFormat()
        {
            StoreFormat("docbook", c => c.DtdName = "docbook");
            CreateNewFormatDialod dialog = new CreateNewFormatDialod();
            TextBox name = UI.Get<TextBox>(dialog, "tbFormatName");
            Button ok = UI.Get<Button>(dialog, "btnOk");

            name.Text = "docbook";
            Assert.False(ok.Enabled);
            name.Text = "manual";
            Assert.True(ok.Enabled);

            UI.WhenShown<CreateNewFormatDialod>(d => UI.Raise(d, "btnOk_Click"));
            UI.WhenShown<XmlFilterConfiguratForm>(f => UI.Get<Button>(f, "btnOk").PerformClick());
            dialog.ShowDialog();

            Assert.True(File.Exists(Path.Combine(RentaZo.Common.Application.AppPreferences.Instance.ConfigsPath, "manual.xml")));
        }
    }
}
