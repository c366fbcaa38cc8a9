using Xunit;

// The program lines keep their state in statics and drive one set of WinForms windows and modal
// dialogs; their test collections must not run side by side.
[assembly: CollectionBehavior(DisableTestParallelization = true)]
