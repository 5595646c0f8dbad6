using Xunit;

// The plug-in keeps its state in statics (licence, plug-in name, listener): tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]
