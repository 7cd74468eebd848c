/*
 * Checks that the install dialog derives the web service name and both display names from the tier
 * name as it is typed.
 */
using System;
using System.Windows.Forms;
using Xunit;

namespace nstmanager.Tests
{
    public class InstallDialogTests
    {
        public InstallDialogTests() { TestEnvironment.Init(); }

        [Fact]
        public void TheCombinedTypeDerivesTheWebServiceAndDisplayNames()
        {
            using (frmInstallService dialog = new frmInstallService())
            {
                dialog.Show();
                TestEnvironment.Field<RadioButton>(dialog, "rbServiceWebTier").Checked = true;
                TestEnvironment.Field<TextBox>(dialog, "txtServiceTierName").Text = "NAV1";

                // The display names are this resource text, a space, then the name: for NAV1 they
                // are product plus " NAV1" and product plus " NAV1_WS".
                string product = TestEnvironment.Text(TestEnvironment.Strings, "MicrosoftDynamicsNAV");
                Assert.Equal("NAV1_WS", TestEnvironment.Field<TextBox>(dialog, "txtWebServiceName").Text);
                Assert.Equal(product + " NAV1", TestEnvironment.Field<TextBox>(dialog, "txtServiceTierDisplayName").Text);
                Assert.Equal(product + " NAV1_WS", TestEnvironment.Field<TextBox>(dialog, "txtWebserviceDisplayName").Text);

                // Clearing the tier name must also clear the derived web service name, giving
                // empty rather than just "_WS".
                TestEnvironment.Field<TextBox>(dialog, "txtServiceTierName").Text = String.Empty;
                Assert.Equal(String.Empty, TestEnvironment.Field<TextBox>(dialog, "txtWebServiceName").Text);
            }
        }
    }
}
