/*
 * Three members valued 1 to 3 and none at 0, so default(DanhBaiType) matches no member.
 */
namespace BigTwo
{
    public enum DanhBaiType
    {
        Le = 1,
        Doi = 2,
        Sam = 3
    }
}
