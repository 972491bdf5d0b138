/*
 * These tests run the session and encryption helpers against a throwaway home directory. The
 * constructor creates Documents and .local/share under a fresh temp folder and points HOME at it,
 * and Dispose restores HOME and deletes the folder. The tests store a session and read it back,
 * and they check that the token text appears in no written file. They also check that a missing or
 * removed session reads as null, that a remembered email survives a save and read, and that
 * encryption output varies between calls yet still decrypts. AutoUpdateTests compares an
 * assembly's version with a latest-version string.
 */
using System;
using System.IO;
using System.Threading.Tasks;
using CAN_Master.Helpers;
using CAN_Master.Models;
using Xunit;

namespace CAN_Master.Tests
{
    /// <summary>
    /// The session file lives in the documents folder, and the key that encrypts it in the user settings of the local
    /// application data folder: these tests point both at a temporary directory.
    /// </summary>
    [Collection("Documents folder")]
    public class SessionTests : IDisposable
    {
        /// <summary>
        /// HOME is captured at construction so Dispose can put it back. Environment variables are
        /// shared by the whole process, and the named xUnit collection keeps its members from
        /// running in parallel.
        /// </summary>
        private readonly string home = Environment.GetEnvironmentVariable("HOME");
        private readonly string folder = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());

        public SessionTests()
        {
            Directory.CreateDirectory(Path.Combine(folder, "Documents"));
            Directory.CreateDirectory(Path.Combine(folder, ".local", "share"));
            // The two directories created above mirror the documents and local-data locations
            // under the new HOME.
            Environment.SetEnvironmentVariable("HOME", folder);
        }

        public void Dispose()
        {
            Environment.SetEnvironmentVariable("HOME", home);
            // The recursive delete removes the session file and the key file together.
            Directory.Delete(folder, true);
        }

        [Fact]
        public async Task AStoredSessionIsEncryptedAndReadBack()
        {
            var session = new Session { Email = "user@example.com", UserName = "User", Token = "token-1", RoleId = 2, TokenExpiryTime = new DateTime(2030, 1, 2, 3, 4, 5), LatestVersion = "1.0.18" };

            await new SessionHelper().CreateLocalSession(session);
            Session stored = await SessionHelper.CheckLocalSession();

            Assert.Equal("token-1", stored.Token);
            Assert.Equal("user@example.com", stored.Email);
            Assert.Equal(new DateTime(2030, 1, 2, 3, 4, 5), stored.TokenExpiryTime);
            Assert.Equal("1.0.18", stored.LatestVersion);
            // Every file under the temp folder is scanned, the key store included, so the plain
            // token text must not appear in any of them.
            foreach (string file in Directory.GetFiles(folder, "*", SearchOption.AllDirectories))
            {
                Assert.DoesNotContain("token-1", File.ReadAllText(file));
            }
        }

        [Fact]
        public async Task NoSessionWhenTheFileIsMissingOrRemoved()
        {
            // The folder is fresh, so no session file exists yet.
            Assert.Null(await SessionHelper.CheckLocalSession());

            var helper = new SessionHelper();
            await helper.CreateLocalSession(new Session { Token = "token-2" });
            await helper.RemoveLocalSession();

            Assert.Null(await SessionHelper.CheckLocalSession());
        }

        [Fact]
        public async Task TheRememberedEmailIsSavedAndRead()
        {
            // The folder is fresh, so no login info has been saved yet.
            Assert.Null(SessionHelper.CheckLoginInfo());

            await new SessionHelper().SaveLoginInfo("user@example.com");

            Assert.Equal("user@example.com", SessionHelper.CheckLoginInfo());
        }

        [Fact]
        public async Task DataRoundTripsAndUndecryptableInputGivesNull()
        {
            string encrypted = await EncryptionHelper.EncryptData("{\"Token\":\"abc\"}");

            Assert.NotEqual("{\"Token\":\"abc\"}", encrypted);
            // Encrypting the same text twice gives different output, yet decryption still recovers
            // the original.
            Assert.NotEqual(encrypted, await EncryptionHelper.EncryptData("{\"Token\":\"abc\"}"));
            Assert.Equal("{\"Token\":\"abc\"}", await EncryptionHelper.DecryptData(encrypted));
            // Input that is not valid base64 yields null rather than an exception, and empty input
            // yields empty output.
            Assert.Null(await EncryptionHelper.DecryptData("not base64!"));
            Assert.Equal(string.Empty, await EncryptionHelper.EncryptData(string.Empty));
        }
    }

    public class AutoUpdateTests
    {
        [Theory]
        [InlineData("0.0.1", true)]
        [InlineData("1.0.18", true)]
        [InlineData("99.0.0", false)]
        [InlineData("", true)]
        public void BuildIsCheckedAgainstTheLatestVersion(string latest, bool upToDate)
        {
            // The result depends on the version of the assembly passed in. An empty latest version
            // counts as up to date, and 99.0.0 does not.
            Assert.Equal(upToDate, AutoUpdateHelper.VerifyWithLatestVersion(typeof(AutoUpdateHelper).Assembly, latest));
        }
    }
}
