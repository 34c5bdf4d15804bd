/*
 * For the registered SIC, checks the SayHello body and the company code on a later upload. For a
 * replaced SIC, checks that SyncData returns false, logs the refusal and uploads no employees.
 */
using Xunit;

namespace PayTimeAndroService.Tests
{
    // Hardware id, SIC and company details to SayHello; the company code that comes back goes with every upload.
    public class HandshakeTests
    {
        [Fact]
        public void RegisteredSicGetsTheCompanyCodeForTheRun()
        {
            using (StandIns Env = new StandIns())
            {
                Assert.True((bool)StandIns.Call(new PayTimeAndroService(), "SyncData"));

                string Hello = Env.Received("SayHello")[0];
                Assert.Contains("\"SIC\":\"PT-SIC-0001\"", Hello);
                Assert.Contains("\"CompName\":\"Sample Industries\"", Hello);
                Assert.DoesNotContain("\"HID\":\"\"", Hello);
                Assert.Contains("\"CompCode\":101", Env.Received("UpdateEditionType")[0]);
            }
        }

        [Fact]
        public void RefusedSicStopsTheRun()
        {
            using (StandIns Env = new StandIns())
            {
                Env.Query("UPDATE tblSIC SET SIC = 'PT-SIC-9999'");
                // Taking the log's length before the run lets LogSince read only what this run
                // wrote.
                long Start = StandIns.LogLength("ErrorLog.txt");

                Assert.False((bool)StandIns.Call(new PayTimeAndroService(), "SyncData"));
                // The text after "SayHello Error : " matches the cloud side's refusal message word
                // for word.
                Assert.Contains("SayHello Error : SIC 'PT-SIC-9999' is not registered.", StandIns.LogSince("ErrorLog.txt", Start));
                Assert.Empty(Env.Received("SyncEmployee"));
            }
        }
    }
}
