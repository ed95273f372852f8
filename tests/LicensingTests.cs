/*
 * Drives the licensing view model and model against a local HTTP server shared through one class
 * fixture. The tests check both what the view model shows and which requests reached the server.
 * Because the request queue is shared and keeps growing, tests compare counts taken before and
 * after an action rather than expecting it empty. Failures are awaited through WhenFailed, which
 * waits for the error block to appear.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using System.Web;
using Common.Infrastructure.Enums;
using Common.Licensing.Models;
using Common.Licensing.ViewModels;
using Common.Plugin.Helpers;
using Server;
using Xunit;

namespace Common.Licensing.Tests
{
    /// <summary>
    /// xUnit creates this fixture once for the test class and passes it to each test instance, so
    /// the server starts only once.
    /// </summary>
    public class ServerFixture
    {
        public StandInServer Server { get; } = new StandInServer();

        public ServerFixture()
        {
            Server.Start();
        }
    }

    public class LicensingTests : IClassFixture<ServerFixture>
    {
        private readonly StandInServer _server;

        public LicensingTests(ServerFixture fixture)
        {
            _server = fixture.Server;
        }

        [Fact]
        public async Task ActivationShowsTheRefusalAndAnEmptyCodeIsNotSent()
        {
            // The code has five groups of four characters, so it passes the local checks and
            // reaches the server. The server answers /licenses with a 403 whose error quotes the
            // code.
            var viewModel = new ActivationViewModel {Code = "ABCD-1234-EFGH-5678-IJKL", Email = "user@example.com"};
            await WhenFailed(viewModel, () => viewModel.ActivateCommand.Execute(null));
            Assert.Contains("ABCD-1234-EFGH-5678-IJKL", viewModel.ErrorMessage);

            // The count must stay unchanged across the empty-code attempt, which shows validation
            // stopped it before any POST.
            var received = _server.Requests.Count;
            viewModel.Code = string.Empty;
            await WhenFailed(viewModel, () => viewModel.ActivateCommand.Execute(null));
            Assert.Equal("This field can't be empty", viewModel.ErrorMessage);
            Assert.Equal(received, _server.Requests.Count);
        }

        [Fact]
        public async Task FreeLaunchWithAMalformedEmailFailsAndPostsNothing()
        {
            var viewModel = new ActivationViewModel();
            var received = _server.Requests.Count;
            // user@ has no domain, so the command must fail without adding a request.
            await WhenFailed(viewModel, () => viewModel.FreeLaunchCommand.Execute("user@"));
            Assert.Equal(received, _server.Requests.Count);
        }

        [Fact]
        public async Task StartupAnalyticsAreSentSigned()
        {
            // The server answers /app/events with success only when the form body has an md5
            // field.
            Assert.True(await LicensingModel.Instance.SendAnalytics(AnalyticsEventsEnum.Startup));

            // Last picks the newest events post, since other tests may also post events to the
            // shared server.
            var fields = HttpUtility.ParseQueryString(_server.Requests.Last(r => r.Path == "/app/events").Body);
            Assert.NotEmpty(fields["UID"]);
            Assert.NotEmpty(fields["Action"]);
            Assert.NotEmpty(fields["md5"]);
        }

        [Fact]
        public async Task RefusedOnlineCheckRaisesVersionChangedAndSendsNoHardware()
        {
            var raised = false;
            // The callback is cleared in finally so the shared singleton does not carry it into
            // other tests.
            LicensingModel.Instance.LicenseVersionChanged = () => raised = true;
            try
            {
                await LicensingModel.Instance.OnlineCheck();
            }
            finally
            {
                LicensingModel.Instance.LicenseVersionChanged = null;
            }

            Assert.True(raised);
            // The server answers /licenses/check with 403, which is the refused case this test
            // needs.
            Assert.Contains(_server.Requests, r => r.Path == "/licenses/check");
            Assert.DoesNotContain(_server.Requests, r => r.Path == "/app/hardware");
        }

        [Fact]
        public void TitlesFollowTheEdition()
        {
            // The express view model keeps its Express titles after the edition is set back to
            // Full, so the test also shows that titles do not follow later changes.
            ApplicationState.Instance.CurrentVersion = ApplicationVersion.Express;
            var express = new ActivationViewModel();
            ApplicationState.Instance.CurrentVersion = ApplicationVersion.Full;
            var full = new ActivationViewModel();

            Assert.Equal("Buy Seldaza 3 Express", express.BuyTitle);
            Assert.Equal("Welcome to Seldaza 3 Express", express.Welcome);
            Assert.Equal("Buy Seldaza 3", full.BuyTitle);
            Assert.Equal("Welcome to Seldaza 3", full.Welcome);
        }

        /// <summary>Runs a command and waits until the view model shows its error block.</summary>
        private static Task WhenFailed(ActivationViewModel viewModel, Action command)
        {
            var failed = new TaskCompletionSource<bool>();
            // The handler is attached before the command runs, so a failure shown synchronously is
            // not missed. TrySetResult tolerates the event firing more than once.
            viewModel.PropertyChanged += (sender, e) =>
            {
                if (e.PropertyName == nameof(viewModel.IsFailedVisible) && viewModel.IsFailedVisible)
                {
                    failed.TrySetResult(true);
                }
            };
            command();
            // WaitAsync faults with a TimeoutException if no failure shows within ten seconds,
            // which fails the test.
            return failed.Task.WaitAsync(TimeSpan.FromSeconds(10));
        }
    }
}
