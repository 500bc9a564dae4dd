using Xunit;

// The library keeps process-wide state (precision library, feature configuration, attribute
// definitions), so test classes run one after another.
[assembly: CollectionBehavior(DisableTestParallelization = true)]
