/*
 * These tests check that the Xml profile writes values through to the file it names. One instance
 * writes to a file and a second instance opened on the same path reads it back, so the assertions
 * pass only if each SetValue reaches the file and does not just stay in memory. A second test
 * shows that a path with no file behind it reads as empty.
 */
using System.IO;
using Xunit;

namespace CAN_Master.Tests
{
    public class ProfileXmlTests
    {
        [Fact]
        public void ValuesWrittenAreReadBackByAFreshProfileOnTheSameFile()
        {
            // A random name under the temp folder keeps each run on its own file, and the finally
            // block removes it.
            string file = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName() + ".cmf");
            try
            {
                Profile.Profile writer = new Profile.Xml { Name = file };
                writer.SetValue("General_Settings", "Can_0_Baud", 2);
                // The second write to the same key must replace the first, so the reader sees "3"
                // and not "2".
                writer.SetValue("General_Settings", "Can_0_Baud", 3);
                writer.SetValue("CAN_Master_Profile", "FIRMWARE", "1.0.0");
                writer.SetValue("Vehicle_Settings", "Car_Year", 2020);
                // Writing null over a key that holds a value must make it read back as null.
                writer.SetValue("Vehicle_Settings", "Car_Year", null);

                Profile.Profile reader = new Profile.Xml { Name = file };
                Assert.Equal("3", reader.GetValue("General_Settings", "Can_0_Baud"));
                // The overload with a default turns the stored text "3" into 3, and the check on
                // FIRMWARE shows that text which is not an integer ("1.0.0") falls back to the
                // default -1.
                Assert.Equal(3, reader.GetValue("General_Settings", "Can_0_Baud", -1));
                Assert.Equal("1.0.0", reader.GetValue("CAN_Master_Profile", "FIRMWARE"));
                Assert.Null(reader.GetValue("General_Settings", "Can_1_Baud"));
                // Keys belong to their section: Can_0_Baud was written only under
                // General_Settings.
                Assert.Null(reader.GetValue("Vehicle_Settings", "Can_0_Baud"));
                Assert.Null(reader.GetValue("Vehicle_Settings", "Car_Year"));
                Assert.Equal(-1, reader.GetValue("General_Settings", "Can_1_Baud", -1));
                Assert.Equal(-1, reader.GetValue("CAN_Master_Profile", "FIRMWARE", -1));
            }
            finally
            {
                File.Delete(file);
            }
        }

        [Fact]
        public void AMissingFileGivesNoValues()
        {
            // Nothing is written here, so no file is created and none needs deleting.
            Profile.Profile reader = new Profile.Xml { Name = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName()) };

            Assert.Null(reader.GetValue("General_Settings", "Can_0_Baud"));
            Assert.Equal(7, reader.GetValue("General_Settings", "Can_0_Baud", 7));
        }
    }
}
