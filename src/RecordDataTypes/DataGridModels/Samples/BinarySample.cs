/*
 * Grid cell for a binary signal that prints its state using the titles of the channel it was built
 * with. The copy constructor attaches an existing sample to another channel while keeping its
 * state and alarm flags.
 */
namespace Melvitia.Record.RecordDataTypes.DataGridModels.Samples
{
    using Columns;

    public class BinarySample : SampleWithAlarms
    {
        #region Field

        private readonly BinaryChannel channel;

        #endregion

        #region Props

        public bool State { get; private set; }

        #endregion

        #region Constructors

        public BinarySample(bool aState, BinaryChannel aChannel)
        {
            this.State = aState;
            this.channel = aChannel;
        }

        public BinarySample(BinarySample aSample, BinaryChannel aChannel)
            : this(aSample.State, aChannel)
        {
            this.ExistAlarms = aSample.ExistAlarms;
            this.Alarm1State = aSample.Alarm1State;
            this.Alarm2State = aSample.Alarm2State;
        }

        #endregion

        #region Methods

        public override string ToString()
        {
            // With titles "Open" and "Closed", true prints "Open" and false prints "Closed"; the
            // channel must not be null.
            return this.State ? this.channel.StateHTitle : this.channel.StateLTitle;
        }

        #endregion
    }
}
