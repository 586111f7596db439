using UnityEngine;

namespace garlavio
{
    // a module to test ability to add/remove/send message
    public class PriorityMessageSample : MonoBehaviour
    {

        // Use this for initialization
        void Start()
        {
            // Add listeners with different priority
            this.AddListener<SampleMessage>(HandleMessageByListener1, -1);
            // Priority 1000 goes to the sorted table and -1 to the plain one, so listener 2 always
            // logs before listener 1.
            this.AddListener<SampleMessage>(HandleMessageByListener2, 1000);
        }

        /// <summary>
        /// Listener 1
        /// </summary>
        /// <param name="msg"></param>
        /// <param name="sender"></param>
        void HandleMessageByListener1(SampleMessage msg, object sender)
        {
            CLog.Log("I'm listener 1");
        }

        /// <summary>
        /// Listener 2
        /// </summary>
        /// <param name="msg"></param>
        /// <param name="sender"></param>
        void HandleMessageByListener2(SampleMessage msg, object sender)
        {
            CLog.Log("I'm listener 2");
        }
       
        void OnDestroy()
        {
            // don't forget to remove listener when you object is destroy
            this.RemoveListener<SampleMessage>(HandleMessageByListener1);
            // RemoveListener searches both tables, so no priority is passed here.
            this.RemoveListener<SampleMessage>(HandleMessageByListener2);
        }

        void Update()
        {
            
            // send message when pressing key q
            if (Input.GetKeyDown(KeyCode.Q))
            {
                CLog.Log("Sending...");
                // Only listeners added for exactly SampleMessage receive this.
                this.SendMessage<SampleMessage>(new SampleMessage());
            }
        }
    }
}
