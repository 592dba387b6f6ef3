/*
 * Process-wide game clock on a static Stopwatch: Start begins timing, and each Update samples the
 * elapsed milliseconds and keeps the gap since the previous Update. All state is static and
 * shared.
 */
namespace BehaviourTree
{
    public class GameTimer
    {
        private static float lastTime;
        private static float deltaTime;
        private static float gameElaspedTime;
        private static System.Diagnostics.Stopwatch stopwatch = new System.Diagnostics.Stopwatch();
        
        public GameTimer()
        {

        }

        public static void Start()
        {
            stopwatch.Start();
        }

        public static float GameElaspedTime
        {
            get { return gameElaspedTime; }
        }

        public static float DeltaTime
        {
            get { return deltaTime; }
        }

        public static float DeltaSeconds
        {
            get { return deltaTime / 1000; }
        }

        public static void Update()
        {
            lastTime = gameElaspedTime;
            gameElaspedTime = (float)stopwatch.ElapsedMilliseconds;
            // Values are in milliseconds: samples of 1000 and then 1016 give DeltaTime 16 and
            // DeltaSeconds 0.016.
            deltaTime = gameElaspedTime - lastTime;
        }
    }
}
