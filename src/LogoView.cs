using UnityEngine;

public class LogoView : UIBaseView {
    public bool isEnd;

    public void End() {
        Hide();
        // While Config.isLoading is set, End runs again next frame, so the movie starts only after
        // loading and the main thread goes on meanwhile.
        if (Config.isLoading) { CallLater("End", 0); return; }
        Handheld.PlayFullScreenMovie("logo.mp4", Color.black, FullScreenMovieControlMode.CancelOnInput);
        isEnd = true;
    }
}
