namespace WizardCtrl
{
    public class SpeakerOutConfig
    {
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

            for (int lspIdx = 0; lspIdx < NCHSOUT; ++lspIdx)
            {
                ChannelIndex[lspIdx] = -1;
                PhysicalIndex[lspIdx] = -1;
                ChannelType[lspIdx] = Defines.CHANNEL_TYPE.CH_NC;
                LoudspeakerType[lspIdx] = Defines.LOUDSPEAKER_TYPE.LS_NO;
                IsBridged[lspIdx] = false;
            }
        }
    }


   
}
