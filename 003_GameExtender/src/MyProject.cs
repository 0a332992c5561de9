namespace GameExtender.My {
    /// <summary>
    /// The VB "My" front that RalveRixTender calls: the default form instance and the computer's audio.
    /// </summary>
    internal static class MyProject {
        internal static Microsoft.VisualBasic.Devices.Computer Computer { get; } = new Microsoft.VisualBasic.Devices.Computer();

        internal static class Forms {
            private static GameExtender.RalveRixTender _RalveRixTender;

            internal static GameExtender.RalveRixTender RalveRixTender {
                get {
                    if (_RalveRixTender == null || _RalveRixTender.IsDisposed) {
                        _RalveRixTender = new GameExtender.RalveRixTender();
                    }
                    return _RalveRixTender;
                }
            }
        }
    }
}
