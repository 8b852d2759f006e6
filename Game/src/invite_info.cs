/*
 * Plain data record pairing an SNS id with an invitation send time.
 */
using System;
using Raldevex;
//=====================================================
// 친구초대 정보
//=====================================================
public class invite_info
{
    public string sns_id;
    /// <summary>
    /// A new record holds DateTime.MinValue until a time is assigned.
    /// </summary>
    public DateTime send_time = DateTime.MinValue;

}
