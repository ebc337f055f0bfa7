/*
 * Polls a title getter, sleeping between reads, until the title is non-null and passes the
 * verifier or a time budget runs out; the async overload runs this same loop on a task.
 */
using System;
using System.Threading;
using System.Threading.Tasks;

namespace ZenreVex.Hud
{
    public class TableTitleReader
    {
        public async Task<string> ReadTitleUntilVerifiedAsync(Func<string> getTableTitle, IVerifyTableTitle iVerifyTableTitle,
            int intervalMs = 50)
        {
            return await Task.Factory.StartNew(() => ReadTitleUntilVerified(getTableTitle, iVerifyTableTitle, intervalMs));
        }

        public string ReadTitleUntilVerified(Func<string> getTableTitle, IVerifyTableTitle iVerifyTableTitle,
            int intervalMs = 50, int maxWaitTimeMs = 2000)
        {
            string tableTitle = getTableTitle();
            var waitTimeMs = 0;

            while (tableTitle == null || !iVerifyTableTitle.Verify(tableTitle))
            {
                Thread.Sleep(intervalMs);
                waitTimeMs += intervalMs;
                tableTitle = getTableTitle();
                // The budget is checked after the re-read, so a timeout returns the latest title,
                // which may be unverified or null; with 50 and 2000 this happens after 41 sleeps.
                if (waitTimeMs > maxWaitTimeMs)
                    break;
            }

            return tableTitle;
        }
    }
}
