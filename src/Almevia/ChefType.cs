/*
 * Identifies each chef; eNone is -1 and eLeo starts at 201, with each later member one higher.
 */
namespace Almevia
{
    public enum ChefType
    {
        eNone = -1,
        eLeo = 201,
        eBob,
        eLily,
        ePops,
        eAmy,
        eKhufu,
        eCowBoy,
        eTapDancer,
        eGrandMa,
        ePirate,
        eBallet,
        eViking,
        eJake,
        ePainter,
        eClown,
        eHula,
        eKung_fu_master,
        eMagician,
        eNinja,
        eRockstar,
        eSumowrestler,
        eWitch,
        eMonk,
        eFootballer,
        eThaikon,
        eZombie,
        eElf,
        /// <summary>
        /// Members from here drop the e prefix; this one is 228, and an insertion above would shift
        /// all later values.
        /// </summary>
        ChefCapsicum,
        ChefElvira,
        ChefJhonny,
        ChefKane,
        ChefMR,
        ChefReina,
        ChefSandy
    }
}
