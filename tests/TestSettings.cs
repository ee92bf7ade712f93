using Xunit;

// The programs keep their session, server address and bus in static state: tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]
