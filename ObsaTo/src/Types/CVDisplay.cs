/*
 * Filled by ReadDisplay through a by-ref argument: four int fields and eleven bool flags.
 */
namespace ObsaTo.Types {
  public struct CVDisplay {
    public int cvAddress,
    cvData,
    cvAM,
    cvIRQ;
    public bool cvDS0,
    cvDS1,
    cvAS,
    cvIACK,
    cvWRITE,
    cvLWORD,
    cvDTACK,
    cvBERR,
    cvSYSRES,
    cvBR,
    cvBG;
};
}
