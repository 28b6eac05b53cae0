using Xunit;

// The engine stand-in and the app folder (GAME_DATA_DIR) are process-wide, so tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]
