/*
 * Turns touches on a Phidgets InterfaceKit's digital inputs, and clicks on the window's buttons,
 * into named media-control messages sent through a NetworkIt client. Each press moves the newest
 * input index and timestamp into the "previous" slot. Once two presses are held, CheckInputs
 * compares them to spot a swipe or a double tap. Releasing the newest input after holding it at
 * least a second toggles play and pause instead. Every recognised gesture clears the recorded
 * indexes, so the next gesture starts fresh.
 */
namespace ComputerTouch
{
    using NetworkItWPF;
    using System;
    using System.Configuration;
    using System.Windows;
    using System.Windows.Controls;
    using Phidgets.Events;

    /// <summary>
    /// Interaction logic for MainWindow.xaml
    /// </summary>
    public partial class MainWindow : Window
    {
        private string user = "Robin";
        Client client;
        public Phidgets.InterfaceKit inputKit = new Phidgets.InterfaceKit();
        /// <summary>
        /// iIndex1 holds the newest pressed input and iIndex2 the one before it; -1 means no press
        /// is recorded in that slot.
        /// </summary>
        private int iIndex1 = -1;
        private int iIndex2 = -1;

        /// <summary>
        /// Time-of-day milliseconds of the newest (dTime1) and previous (dTime2) press, shifted in
        /// step with the indexes.
        /// </summary>
        private double dTime1 = DateTime.Now.TimeOfDay.TotalMilliseconds;
        private double dTime2 = DateTime.Now.TimeOfDay.TotalMilliseconds;

        /// <summary>
        /// Only the hold gesture flips this flag; the Play and Pause buttons send their messages
        /// without changing it.
        /// </summary>
        private bool bPlaying = true;

        public MainWindow()
        {
            InitializeComponent();
            // Connects under the user name to the server named in app settings, on port 8000.
            this.client = new NetworkItWPF.Client(user, ConfigurationManager.AppSettings["server"], 8000);
            this.inputKit.Attach += new Phidgets.Events.AttachEventHandler(this.inputKit_Attach);
            this.inputKit.open();
        }

        private void inputKit_Attach(object sender, AttachEventArgs e)
        {
            // Removing the handler before adding it keeps a single subscription if Attach fires
            // again.
            inputKit.InputChange -= new Phidgets.Events.InputChangeEventHandler(this.inputKit_InputChange);
            inputKit.InputChange += new Phidgets.Events.InputChangeEventHandler(this.inputKit_InputChange);
        }

        private void inputKit_InputChange(object sender, Phidgets.Events.InputChangeEventArgs e)
        {
            if (e.Value)
            {
                iIndex2 = iIndex1;
                iIndex1 = e.Index;

                dTime2 = dTime1;
                dTime1 = DateTime.Now.TimeOfDay.TotalMilliseconds;

                // The first press after a reset only records itself; comparison needs two presses.
                if (iIndex2 != -1)
                {
                    CheckInputs();
                }
            }
            else
            {
                // A release counts as a hold only for the newest pressed input, at least 1000 ms
                // after its press. For example, pressed at 5000 ms and released at 6200 ms toggles
                // playback.
                if (e.Index == iIndex1 && (DateTime.Now.TimeOfDay.TotalMilliseconds - dTime1 >= 1000))
                {
                    if (bPlaying)
                    {
                        Pause();
                        bPlaying = false;
                    }
                    else
                    {
                        Play();
                        bPlaying = true;
                    }
                    ResetInputs();

                }
            }
        }

        /// <summary>
        /// Presses 100–500 ms apart form a gesture. For example, input 1 then input 2, 300 ms
        /// apart, gives NextSong. If the gap falls outside that range, the indexes stay, so the
        /// next press pairs with the newest one.
        /// </summary>
        private void CheckInputs()
        {
            // Checking for song or volume change
            if (dTime1 - dTime2 <= 500 && dTime1 - dTime2 >= 100)
            {
                if (iIndex1 == iIndex2 + 1)
                {
                    NextSong();
                    ResetInputs();
                }
                else if (iIndex1 == iIndex2 - 1)
                {
                    PreviousSong();
                    ResetInputs();
                }
                else if (iIndex1 == 2 && iIndex2 == 2)
                {
                    VolUp();
                    ResetInputs();
                }
                else if (iIndex1 == 0 && iIndex2 == 0)
                {
                    VolDown();
                    ResetInputs();
                }
            }
        }
        
        private void ResetInputs()
        {
            iIndex1 = -1;
            iIndex2 = -1;
        }

        private void NextSong()
        {
            this.SendNewMessage("NextSong");
        }

        private void PreviousSong()
        {
            this.SendNewMessage("PreviousSong");
        }

        private void VolUp()
        {
            this.SendNewMessage("VolUp");
        }

        private void VolDown()
        {
            this.SendNewMessage("VolDown");
        }

        private void Pause()
        {
            this.SendNewMessage("PauseSong");
        }

        private void Play()
        {
            this.SendNewMessage("PlaySong");
        }

        private void SendNewMessage(string sName)
        {
            // The message carries only its name; the receiver reacts to that string.
            NetworkItWPF.Message message = new NetworkItWPF.Message(sName);
            this.client.SendMessage(message);
        }

        /// <summary>
        /// Button handlers send commands directly, leaving the gesture indexes untouched.
        /// </summary>
        private void PlayButton_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            Play();
        }

        private void PauseButton_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            Pause();
        }

        private void NextSongButton_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            NextSong();
        }

        private void PrevSongButton_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            PreviousSong();
        }

        private void VolUpButton_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            VolUp();
        }

        private void VolDownButton_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            VolDown();
        }
    }
}
