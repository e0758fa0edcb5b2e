namespace BraleTra.ServiceTypes
{
    /// <summary>
    /// Correction message sets a base can send; OutMsgSet describes each. RTX has no message list.
    /// </summary>
    public enum BaseCorrectionSet
    {
        none,
        dgps_rtcm_1_31_3,
        dgps_rtcm_41_3,
        dgps_rtcm_9_34_3,
        rtk_rtcm_18_19_22_3,
        rtk_rtcm_20_21_22_3,
        rtk_rtcm_18_19_23_24,
        rtk_rtcm_20_21_23_24,
        rtk_rtcm3_GDmin,
        rtk_rtcm3_GDmax,
        rtk_rtcm3_GGDmin,
        rtk_rtcm3_GGDmax,
        rtk_rtcm3_GGDmax_EPH,
        rtk_rtcm3_all_sys,
        rtk_rtcm3_all_sys_1230,
        rtk_rtcm3_0,
        rtk_cmr_10_0_1,
        rtk_cmr_10_0_1_test_0,
        rtk_cmr_10_0_1_test_1,
        rtk_cmr_10_0_9,
        rtk_telneren_min,
        rtk_telneren_max,
        RTX
    }
}
