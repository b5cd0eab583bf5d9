using Xunit;

// The tests share the settings file, the client folders and the service stand-in's port.
[assembly: CollectionBehavior(DisableTestParallelization = true)]
