// ecr_country: the device countries the code names, and the header alignment enums AlignTypes and hdr_aligns.
namespace ECR3
{
    public enum ecr_country
    {
        AM, BD, BG, CU, GE, GR, HU, KE, KO, LT, MD, ME, MK, PA, PL, RO, RS, TZ
    }

    /// <summary>
    /// Alignment of a header line (EDHeader2): 0 as typed, 1 centred.
    /// </summary>
    public enum AlignTypes
    {
        Left = 0,
        Center = 1
    }

    /// <summary>
    /// Alignment of a company info line (EDHeader): 0 as typed, 1 centred.
    /// </summary>
    public enum hdr_aligns
    {
        haText = 0,
        haCenter = 1
    }
}
