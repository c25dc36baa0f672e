using Xunit;

public class TestFilesTests
{
  [Fact]
  public void PrintsDataMember()
  {
    // Runs TestFilesCS and expects its public data member printed as 3.
    Assert.Contains("aPublicDataMember = 3", Run.Program("TestFilesCS"));
  }
}
