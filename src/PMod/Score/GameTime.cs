namespace PMod.Score {
    /// <summary>
    /// A moment in a run: in-game frames and the frames in which the player had control. Public
    /// fields and a parameterless constructor, since splits in the save hold it.
    /// </summary>
    public class GameTime {
        public int igtFrames;
        public int controlFrames;

        public GameTime() { }

        public GameTime(int igtFrames, int controlFrames) {
            this.igtFrames = igtFrames;
            this.controlFrames = controlFrames;
        }

        public string IGTString() => PModStrings.ConvertFramesToString(igtFrames);

        public bool IsBefore(GameTime other) => igtFrames < other.igtFrames;
    }
}
