using Xunit;

// Mono's Windows Forms is not safe with forms on several threads at once, and the tests share the
// viewer and server ports and CommonLog's log file: test classes run one after another.
[assembly: CollectionBehavior(DisableTestParallelization = true)]
