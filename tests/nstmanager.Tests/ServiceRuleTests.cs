/*
 * Builds NSTService drafts in memory and checks the rules that NSTService and NSTServiceController
 * enforce: name prefixes chosen by HTTP, install validation, the executable path converter, errors
 * passed up from the service control manager, and start and stop guards. Installed installs a
 * tier, then reads it back through GetNSTServices, which gives names lower-cased.
 */
using System;
using System.Linq;
using System.ServiceProcess;
using nstmanager.nstservices;
using Xunit;

namespace nstmanager.Tests
{
    /// <summary>
    /// The rules of the service-tier model that the main window's jobs rest on.
    /// </summary>
    public class ServiceRuleTests
    {
        public ServiceRuleTests() { TestEnvironment.Init(); }

        private static NSTService Draft(string name, bool http)
        {
            NSTService draft = new NSTService();
            draft.Name = name;
            draft.DisplayName = "Rules " + name;
            draft.HTTP = http;
            draft.ExecutablePath = TestEnvironment.ServerFolder;
            draft.BootFlag = ServiceBootFlag.AutoStart;
            return draft;
        }

        private static NSTService Installed(string name)
        {
            NSTService draft = Draft(name, false);
            string[] errors;
            Assert.True(NSTServiceController.InstallNSTService(draft, false, null, false, out errors));
            string[] loadErrors;
            // The match lower-cases the draft's name to fit the listed names; Single fails if the
            // tier is missing or listed twice.
            return NSTServiceController.GetNSTServices(out loadErrors).Cast<NSTService>().Single(s => s.Name == draft.Name.ToLower());
        }

        [Fact]
        public void ANameIsNormalisedToThePrefixOfItsKind()
        {
            // The part before $ is replaced. old$Tier becomes MicrosoftDynamicsNavServer$Tier for
            // a non-HTTP tier, and turning HTTP on switches to MicrosoftDynamicsNavWS$Tier.
            NSTService draft = Draft("old$Tier", false);
            Assert.Equal("MicrosoftDynamicsNavServer$Tier", draft.Name);
            // The path set in Draft was only the folder; reading it back gives that folder plus
            // the server executable, then the $-part of the name as its argument.
            Assert.EndsWith("Microsoft.Dynamics.Nav.Server.exe $Tier", draft.ExecutablePath);
            draft.HTTP = true;
            Assert.Equal("MicrosoftDynamicsNavWS$Tier", draft.Name);
        }

        [Fact]
        public void InstallReportsEveryValidationErrorTogether()
        {
            string[] errors;
            Assert.False(NSTServiceController.InstallNSTService(new NSTService(), false, null, false, out errors));
            // An empty draft fails all three checks at once, in this order. The path message
            // begins with the path itself, which is empty here.
            Assert.Equal(new[] { "The display name is empty.", "The service name is empty.", " is not a valid service tier executable path." }, errors);

            NSTService existing = Installed("Existing");
            Assert.False(NSTServiceController.InstallNSTService(existing, false, null, false, out errors));
            // An installed tier read back from the services is refused with the model's own
            // message, unlike the fresh duplicate draft below.
            Assert.Equal(new[] { "The service tier is already installed." }, errors);
        }

        [Fact]
        public void TheExecutablePathConverterTakesOnlyAFolderWithTheServerExecutable()
        {
            NSTExecutablePathConverter converter = new NSTExecutablePathConverter();
            Assert.True(converter.CanConvertFrom(typeof(string)));
            Assert.Equal(TestEnvironment.ServerFolder, converter.ConvertFrom(TestEnvironment.ServerFolder));
            Assert.Throws<FormatException>(() => converter.ConvertFrom(TestEnvironment.Root));
        }

        [Fact]
        public void TheServiceControlManagerRefusesADuplicateAndAMissingService()
        {
            Installed("Twice");
            string[] errors;
            Assert.False(NSTServiceController.InstallNSTService(Draft("Twice", false), false, null, false, out errors));
            // A fresh draft with a taken name passes validation, but the service control manager
            // refuses it. The text is Win32Exception's message for code 1073.
            Assert.Equal(new System.ComponentModel.Win32Exception(1073).Message, errors.Single());

            NSTService gone = Installed("Gone");
            string error;
            Assert.True(NSTServiceController.UninstallNSTService(gone, out error, null));
            // A second uninstall gets code 1060 from the service control manager. A blank tier is
            // refused earlier, with the model's own message.
            Assert.False(NSTServiceController.UninstallNSTService(gone, out error, null));
            Assert.Equal(new System.ComponentModel.Win32Exception(1060).Message, error);
            Assert.False(NSTServiceController.UninstallNSTService(new NSTService(), out error, null));
            Assert.Equal("The service tier is not installed.", error);
        }

        [Fact]
        public void StartingARunningTierAndStoppingAStoppedOneFail()
        {
            NSTService tier = Installed("Twin");
            string error;
            // A freshly installed tier is stopped, so Stop fails.
            Assert.False(tier.Stop(out error));
            Assert.Equal(TestEnvironment.Text(TestEnvironment.TextConst, "NSTAlreadyStopped"), error);

            // Restart succeeds from stopped and leaves the tier Running, after which Start is
            // refused.
            Assert.True(tier.Restart(out error));
            Assert.Equal(ServiceControllerStatus.Running, tier.Status);
            Assert.False(tier.Start(out error));
            Assert.Equal(TestEnvironment.Text(TestEnvironment.TextConst, "NSTAlreadyStarted"), error);

            // A tier with no service behind it fails Start with its own message.
            Assert.False(new NSTService().Start(out error));
            Assert.Equal("Cannot start: no service is associated with this service tier.", error);
        }
    }
}
