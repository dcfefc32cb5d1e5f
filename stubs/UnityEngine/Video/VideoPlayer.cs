// Stand-in for the Unity engine, written for this project: VideoPlayer. Prepare makes it prepared
// a frame later; Play plays once prepared; no frames are decoded, so the texture stays blank.
namespace UnityEngine.Video
{
    public sealed class VideoPlayer : Behaviour
    {
        // The size of the blank frame given as texture.
        private const int FrameWidth = 320;
        private const int FrameHeight = 180;

        private int preparedAtFrame = -1;
        private bool playRequested;
        private RenderTexture frame;

        public bool isPrepared { get; private set; }

        public bool isPlaying { get; private set; }

        public Texture texture
        {
            get { return isPrepared ? frame : null; }
        }

        public void Prepare()
        {
            if (!isPrepared && preparedAtFrame < 0)
            {
                preparedAtFrame = Time.frameCount + 1;
            }
        }

        public void Play()
        {
            playRequested = true;
            if (isPrepared)
            {
                isPlaying = true;
            }
            else
            {
                Prepare();
            }
        }

        public void Stop()
        {
            isPlaying = false;
            isPrepared = false;
            playRequested = false;
            preparedAtFrame = -1;
        }

        private void Update()
        {
            if (preparedAtFrame >= 0 && Time.frameCount >= preparedAtFrame)
            {
                preparedAtFrame = -1;
                isPrepared = true;
                if (frame == null)
                {
                    frame = new RenderTexture(FrameWidth, FrameHeight, 0);
                }
                isPlaying = playRequested;
            }
        }
    }
}
