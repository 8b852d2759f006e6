/*
 * Plain data record for a purchasable item: its key, number, name, price and counts.
 */
using Raldevex;

//=====================================================
// 구입정보 관리
//=====================================================
public class price_info
{
    public E_ITEM item_id;  //Item Key
    public int item_no = 0;
    public string item_name;
    public int price = 0;
    /// <summary>
    /// Base and bonus counts are stored separately, both starting at zero.
    /// </summary>
    public int count_base = 0;
    public int count_bonus = 0;

}
