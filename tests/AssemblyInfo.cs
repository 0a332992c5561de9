// The tests open WinForms forms; under Mono they run one test class at a time.
[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]
