/*
 * Times the dispatcher. On Start it adds the same handler 100 times and logs the elapsed seconds,
 * and on destroy it removes the handler 100 times. Pressing S sends 100 messages, each reaching
 * all 100 registrations, so 10,000 handler calls are timed. Pressing D sends one message 3 seconds
 * later.
 */
using System;
using UnityEngine;

namespace garlavio
{
    /// <summary>
    /// A message that carries an integer score, and listeners subscribe to this exact type.
    /// </summary>
    public struct NewScoreMessage
    {
        public readonly int Score;
        public NewScoreMessage(int score)
        {
            Score = score;
        }
    }

    /// <summary>
    /// this sample module is used for measure performance of add/remove/send message with large number of listener
    /// You can verify by yourself with adjusting listenerCount value
    /// </summary>
    public class MessageDispatcherSample : MonoBehaviour
    {
        private const int listenerCount = 100;
        void Start()
        {

            var startTime = DateTime.Now;
            // Stress test add listener
            for (int i = 0; i < listenerCount; i++)
            {
                this.AddListener<NewScoreMessage>(handleMyMessage);
            }

            var totalSeconds = TimeUtil.SecondsFrom(startTime);
            CLog.Log(this, "Add " + listenerCount + " listeners in " + totalSeconds + " seconds");
        }

        private void handleMyMessage(NewScoreMessage message, object sender)
        {
        }

        void OnDestroy()
        {
            var startTime = DateTime.Now;
            for (int i = 0; i < listenerCount; i++)
            {
                // Each call removes one of the 100 identical registrations.
                this.RemoveListener<NewScoreMessage>(handleMyMessage);
            }

            var totalSeconds = TimeUtil.SecondsFrom(startTime);
            CLog.Log(this, "Remove " + listenerCount + " listeners in " + totalSeconds + " seconds");
        }

        void Update()
        {
            // Stress test send message
            if (Input.GetKeyDown(KeyCode.S)) {  // press s to send 
                int times = listenerCount;
                var startTime = DateTime.Now;
                for (int i = 0; i < times; i++)
                {
                    // Random.Range with ints excludes the upper bound, so scores run from 0 to 9.
                    this.SendMessage<NewScoreMessage>(new NewScoreMessage(UnityEngine.Random.Range(0, 10)));
                }
                var totalSeconds = TimeUtil.SecondsFrom(startTime);
                // The speed figure is seconds per message: 0.5 seconds over 100 messages gives
                // 0.005.
                CLog.Log(this, "Sent " + times + " messages in " + totalSeconds + " seconds (Speed = " + totalSeconds / times);
            }
            else if (Input.GetKeyDown(KeyCode.D))
            {
                this.SendMessageDelay<NewScoreMessage>(new NewScoreMessage(UnityEngine.Random.Range(0, 10)), 3);
            }

        }
    }
}
