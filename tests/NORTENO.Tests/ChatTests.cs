/*
 * Runs a chat exchange between Repository.Chat and a second SignalR client built in the test, both
 * on the hub whose port comes from Ui.Setting. The test client registers a name through
 * FN_REGISTER_ME and turns every SendJSON payload it receives into a Toast in a
 * BlockingCollection. It also sends its own Toast JSON to drive what the repository shows.
 * Messages reaching the repository are checked as FrmToast forms by their MessageLabel text, while
 * messages it sends are picked out of the collection by Take. The steps depend on their order,
 * since login, logout and pending messages share one repository state.
 */
using System;
using System.Collections.Concurrent;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using Microsoft.AspNet.SignalR.Client;
using Newtonsoft.Json;
using NORTENO.Repositories;
using Xunit;

namespace NORTENO.Tests
{
    public class ChatTests : FormsTest
    {
        private static readonly string Hub = $"http://127.0.0.1:{Ui.Setting("NORTENO_CHAT_PORT", "18082")}/";

        private static bool Toast(string text, int milliseconds = 10000) =>
            Ui.Pump(() => Application.OpenForms.OfType<FrmToast>().Any(t => t.MessageLabel.Text == text), milliseconds);

        /// <summary>Runs a chat call off this thread, whose Windows Forms context nobody pumps while it waits.</summary>
        private static T Run<T>(Func<Task<T>> call) => Task.Run(call).Result;

        [Fact]
        public void TwoClientsExchangeMessages()
        {
            // Before Login the repository has no hub address, so SendMessage returns an error text
            // instead of sending.
            Assert.StartsWith("Server link is empty", Run(() => Repository.Chat.SendMessage("early", true)));
            Assert.Equal("requested to connect..", Run(() => Repository.Chat.Login("anna", Hub)));

            var bob = new HubConnection(Hub);
            var bobHub = bob.CreateHubProxy("ChatHub");
            var toBob = new BlockingCollection<ccms_chat.Domain.Toast>();
            bobHub.On<string>("SendJSON", json => toBob.Add(JsonConvert.DeserializeObject<ccms_chat.Domain.Toast>(json)));
            bob.Start().Wait();
            bobHub.Invoke("FN_REGISTER_ME", "bob", bob.ConnectionId).Wait();
            Action<string, string, bool> bobSends = (to, text, hide) => bobHub.Invoke("SendJSON",
                JsonConvert.SerializeObject(new ccms_chat.Domain.Toast { From = "bob", To = to, Message = text, HideMyName = hide, Duration = 60000 })).Wait();

            // A recipient name with a capital first letter still reaches the lowercase login, so
            // names are matched regardless of case.
            bobSends("Anna", "for anna", false);
            Assert.True(Toast("bob: for anna"));
            // With HideMyName set, the toast shows the bare message without the sender prefix.
            bobSends("anna", "no name", true);
            Assert.True(Toast("no name"));
            // This message goes to a third user. Its absence is checked only after the broadcast
            // toast has appeared, using 300 instead of the default 10000.
            bobSends("carol", "for carol", false);
            bobHub.Invoke("Send", "bob", "for all").Wait();
            Assert.True(Toast("bob: for all"));
            Assert.False(Toast("bob: for carol", 300));

            Assert.Equal("request sent..", Run(() => Repository.Chat.SendMessageExtended("bob", "hi bob", hideMyName: true)));
            // Take drops payloads that fail the match, so other traffic reaching the test client
            // does not break the check.
            var extended = Take(toBob, t => t.From == "anna");
            Assert.Equal(new[] { "bob", "hi bob" }, new[] { extended.To, extended.Message });
            Assert.True(extended.HideMyName && extended.AutoClose);
            Assert.Equal("request sent..", Run(() => Repository.Chat.SendMessage("to everyone", true)));
            var broadcast = Take(toBob, t => t.From == "anna");
            // SendMessage with true goes out as a Toast addressed to "all".
            Assert.Equal(new[] { "all", "to everyone" }, new[] { broadcast.To, broadcast.Message });

            Repository.Chat.Logout();
            // After Logout, a message with this text must not show as a normal toast, while the
            // disconnect notice must.
            bobSends("anna", "<BYE>!!<BYE>.", false);
            Assert.True(Toast("You've been disconnected.."));
            Assert.False(Toast("bob: <BYE>!!<BYE>.", 300));
            bob.Stop();
            Ui.CloseToasts();
        }

        /// <summary>
        /// Each TryTake waits up to 10 seconds. A match is returned and anything else is discarded.
        /// A 10-second gap with no item ends in TimeoutException.
        /// </summary>
        private static ccms_chat.Domain.Toast Take(BlockingCollection<ccms_chat.Domain.Toast> received, Func<ccms_chat.Domain.Toast, bool> match)
        {
            while (received.TryTake(out var toast, 10000))
                if (match(toast)) return toast;
            throw new TimeoutException("No such message arrived.");
        }
    }
}
