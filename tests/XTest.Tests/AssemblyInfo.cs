using Xunit;

// The SDK stand-in's lines and the settings are shared by the whole process.
[assembly: CollectionBehavior(DisableTestParallelization = true)]
