/*
 * Shows call quality for either RTP or T.38 traffic as four "interval / total" value labels beside
 * a scrolling graph of a single interval value. Setting Mode switches which set of description
 * labels is visible and then calls Clear, which resets the labels, the graph, its vertical scale
 * and its critical line for that mode. SetRtpData and SetT38Data do nothing unless their mode is
 * active. Otherwise they fill the labels, raise the graph's maximum when the new value exceeds it,
 * and advance the graph by one step.
 */
using System;
using System.Windows.Forms;

namespace CustomControls
{
    public partial class QualityDialog : UserControl
    {
        #region Constants

        private const int m_RtpDefaultMaximum = 50;
        private const int m_T38DefaultMaximum = 10;
        private const int m_RtpCriticalMarker = 50;
        private const int m_T38CriticalMarker = 20;

        #endregion

        #region Definitions

        public enum QualityMode
        {
            Rtp,
            T38
        }

        #endregion

        #region Members

        /// <summary>
        /// Top of the graph's vertical scale; it must stay equal to GridControlQuality.MaximumValue
        /// and to the text of LabelGridDescriptionRight. It only grows during data updates and
        /// returns to the mode default in Clear.
        /// </summary>
        private int m_CurrentMaximum;
        private QualityMode m_Mode;
        private UInt32 m_RefreshMilliseconds;

        #endregion

        #region Public methods

        public QualityDialog()
        {
            InitializeComponent();

            // Seeding the field with the other mode makes the following assignment differ from it,
            // so the Mode setter's body runs and applies the RTP label visibility.
            m_Mode = QualityMode.T38;
            Mode = QualityMode.Rtp;

            Clear();
        }

        public QualityMode Mode
        {
            get
            {
                return m_Mode;
            }

            set
            {
                // Setting the same mode again is a no-op, so the current readings are not cleared.
                if (m_Mode != value)
                {
                    m_Mode = value;

                    LabelGridDescriptionLeftRtp.Visible = m_Mode == QualityMode.Rtp;
                    LabelAverageJitterDescription.Visible = m_Mode == QualityMode.Rtp;
                    LabelMaximumJitterDescription.Visible = m_Mode == QualityMode.Rtp;
                    LabelDiscardedDescription.Visible = m_Mode == QualityMode.Rtp;
                    LabelPacketLossDescription.Visible = m_Mode == QualityMode.Rtp;

                    LabelGridDescriptionLeftT38.Visible = m_Mode == QualityMode.T38;
                    LabelT38LostDescription.Visible = m_Mode == QualityMode.T38;
                    LabelT38MalformedDescription.Visible = m_Mode == QualityMode.T38;
                    LabelT38RecoveredDescription.Visible = m_Mode == QualityMode.T38;
                    LabelT38ReceivedDescription.Visible = m_Mode == QualityMode.T38;

                    Clear();
                }
            }
        }

        public UInt32 RefreshInterval
        {
            get
            {
                return m_RefreshMilliseconds;
            }

            set
            {
                m_RefreshMilliseconds = value;
                // The label shows how much time the whole graph width spans, for example 60 steps
                // at 500 ms gives "30 Seconds".
                LabelGridTimeMax.Text = ((GridControlQuality.StepCount * m_RefreshMilliseconds) / 1000).ToString() + " Seconds";
            }
        }

        public void Clear()
        {
            LabelValueOne.Text = "0/0";
            LabelValueTwo.Text = "0/0";
            LabelValueThree.Text = "0/0";
            LabelValueFour.Text = "0/0";

            GridControlQuality.Clear();

            // Restores the per-mode default scale (RTP 50, T.38 10), discarding any growth from
            // earlier data.
            m_CurrentMaximum = m_Mode == QualityMode.Rtp ? m_RtpDefaultMaximum : m_T38DefaultMaximum;
            LabelGridDescriptionRight.Text = m_CurrentMaximum.ToString();
            GridControlQuality.MaximumValue = m_CurrentMaximum;
            GridControlQuality.CriticalLineAt = m_Mode == QualityMode.Rtp ? m_RtpCriticalMarker : m_T38CriticalMarker;
        }

        public void SetRtpData(UInt32 JitterAverage, UInt32 JitterMaximum, UInt32 Discarded, UInt32 PacketLoss, UInt32 IntervalJitterAverage, UInt32 IntervalJitterMaximum, UInt32 IntervalDiscarded, UInt32 IntervalPacketLoss)
        {
            if (m_Mode != QualityMode.Rtp)
            {
                return;
            }

            LabelValueOne.Text = IntervalJitterAverage.ToString() + " / " + JitterAverage.ToString();
            LabelValueTwo.Text = IntervalJitterMaximum.ToString() + " / " + JitterMaximum.ToString();
            LabelValueThree.Text = IntervalDiscarded.ToString() + " / " + Discarded.ToString();
            LabelValueFour.Text = IntervalPacketLoss.ToString() + " / " + PacketLoss.ToString();

            // When the scale must grow, the new maximum is the next multiple of 10 strictly above
            // the value. For example, 57 becomes (67 / 10) * 10 = 60, and 60 becomes 70.
            if (IntervalJitterAverage > m_CurrentMaximum)
            {
                m_CurrentMaximum = (int)(((IntervalJitterAverage + 10) / 10)) * m_T38DefaultMaximum;
                LabelGridDescriptionRight.Text = m_CurrentMaximum.ToString();
                GridControlQuality.MaximumValue = m_CurrentMaximum;
            }

            GridControlQuality.ValueOne = (int)IntervalJitterAverage;
            // The second series is held at zero, so only the interval jitter average is plotted.
            GridControlQuality.ValueTwo = 0;
            // Step is called after both values are set so that the new sample is pushed as one
            // pair.
            GridControlQuality.Step();
        }

        public void SetT38Data(UInt32 Lost, UInt32 Malformed, UInt32 Recovered, UInt32 Received, UInt32 IntervalLost, UInt32 IntervalMalformed, UInt32 IntervalRecovered, UInt32 IntervalReceived)
        {
            if (m_Mode != QualityMode.T38)
            {
                return;
            }

            LabelValueOne.Text = IntervalLost.ToString() + " / " + Lost.ToString();
            LabelValueTwo.Text = IntervalMalformed.ToString() + " / " + Malformed.ToString();
            LabelValueThree.Text = IntervalRecovered.ToString() + " / " + Recovered.ToString();
            LabelValueFour.Text = IntervalReceived.ToString() + " / " + Received.ToString();

            // Same rescaling as for RTP. For example, 23 lost packets against a maximum of 10
            // gives (33 / 10) * 10 = 30.
            if (IntervalLost > m_CurrentMaximum)
            {
                m_CurrentMaximum = (int)(((IntervalLost + 10) / 10)) * m_T38DefaultMaximum;
                LabelGridDescriptionRight.Text = m_CurrentMaximum.ToString();
                GridControlQuality.MaximumValue = m_CurrentMaximum;
            }

            GridControlQuality.ValueOne = (int)IntervalLost;
            GridControlQuality.ValueTwo = 0;
            GridControlQuality.Step();
        }

        #endregion
    }
}
