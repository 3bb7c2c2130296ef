using Xunit;

namespace Seltelix.Tests
{
    /// <summary>
    /// Tests that make forms or run the program share one collection, so they do not run at once.
    /// </summary>
    [CollectionDefinition("UI", DisableParallelization = true)]
    public class UiCollection
    {
    }
}
