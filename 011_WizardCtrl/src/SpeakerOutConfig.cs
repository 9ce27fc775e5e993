/*
 * Keeps nine parallel per-speaker arrays, where a slot's PhysicalIndex names the device output it
 * drives, and copies them into a device configuration's output channels. The constructor marks
 * every slot as unassigned. ApplyTo then makes three passes: it writes the assigned slots, copies
 * bridging from an output to the one after it, and recomputes each output's partner and band
 * links.
 */
namespace WizardCtrl
{
    public class SpeakerOutConfig
    {
        /// <summary>
        /// Length of every array here; ApplyTo also uses it as the count of device outputs it
        /// indexes, so the configuration needs at least this many output channels.
        /// </summary>
        public const int NCHSOUT = 9;

        public int[] ChannelIndex;
        public int[] PhysicalIndex;
        public Defines.CHANNEL_TYPE[] ChannelType;
        public Defines.LOUDSPEAKER_TYPE[] LoudspeakerType;
        public bool[] IsBridged;

        public SpeakerOutConfig()
        {
            ChannelIndex = new int[NCHSOUT];
            PhysicalIndex = new int[NCHSOUT];
            ChannelType = new Defines.CHANNEL_TYPE[NCHSOUT];
            LoudspeakerType = new Defines.LOUDSPEAKER_TYPE[NCHSOUT];
            IsBridged = new bool[NCHSOUT];

            // Index -1 marks a slot with no output, and ApplyTo skips such slots.
            for (int lspIdx = 0; lspIdx < NCHSOUT; ++lspIdx)
            {
                ChannelIndex[lspIdx] = -1;
                PhysicalIndex[lspIdx] = -1;
                ChannelType[lspIdx] = Defines.CHANNEL_TYPE.CH_NC;
                LoudspeakerType[lspIdx] = Defines.LOUDSPEAKER_TYPE.LS_NO;
                IsBridged[lspIdx] = false;
            }
        }

        /// <summary>
        /// Writes the chosen speakers into the outputs they are connected to: channel number,
        /// channel type, loudspeaker type and bridging (a bridged pair's second output takes the
        /// same speaker), then the left/right partner and band neighbours each output now has.
        /// </summary>
        public void ApplyTo(TelteZo.DeviceConfiguration dc)
        {
            TelteZo.OutChannelConfig[] outs = dc.DeviceIO.OutChannels;
            for (int i = 0; i < NCHSOUT; ++i)
            {
                int p = PhysicalIndex[i];
                if (p < 0)
                    continue;
                outs[p].ChannelIndex = ChannelIndex[i];
                outs[p].ChannelType = (int)ChannelType[i];
                outs[p].LoudspeakerType = (int)LoudspeakerType[i];
                // The bridged flag survives only on outputs reporting CanBridge == 1.
                outs[p].Bridged = IsBridged[i] && outs[p].CanBridge == 1;
            }
            // Pair pass: an output with CanBridge == 1 sets its successor's Bridged, even to
            // false, overwriting the first pass; e.g. bridged outs[2] gives outs[3] its channel
            // and loudspeaker types.
            for (int p = 0; p + 1 < NCHSOUT; ++p)
            {
                if (outs[p].CanBridge != 1)
                    continue;
                outs[p + 1].Bridged = outs[p].Bridged;
                if (outs[p].Bridged)
                {
                    outs[p + 1].ChannelType = outs[p].ChannelType;
                    outs[p + 1].LoudspeakerType = outs[p].LoudspeakerType;
                }
            }
            for (int i = 0; i < NCHSOUT; ++i)
            {
                outs[i].LeftRightChannelIndex = dc.Get_LR_ChannelIndex(i);
                int[] bands = dc.Get_Front_ChannelsIndexes(i);
                // k is output i's position in its band list, e.g. bands {4,2,7} and i=2 give k=1,
                // lower 4, higher 7; if i is absent, k=-1 and both links become -1.
                int k = System.Array.IndexOf(bands, i);
                outs[i].LowerBandChannelIndex = k > 0 ? bands[k - 1] : -1;
                outs[i].HigherBandChannelIndex = (k >= 0 && k + 1 < bands.Length) ? bands[k + 1] : -1;
            }
        }
    }


   
}
