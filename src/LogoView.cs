using UnityEngine;

public class LogoView : UIBaseView {
    public bool isEnd;

    public void End() {
        Hide();
        // Blocks the main thread until Config.isLoading becomes false before the movie starts.
        while (Config.isLoading) {}
        Handheld.PlayFullScreenMovie("logo.mp4", Color.black, FullScreenMovieControlMode.CancelOnInput);
        isEnd = true;
    }
}
