/*
 * The kinds of guide step. Guide_Guide.GuideType is a bit mask of these, so one step can run
 * several handlers at once (e.g. talk and mask).
 */
public enum GuideType
{
    GuideTypeTalk = 1,
    GuideTypeMask = 2,
    GuideTypeHint = 4,
    GuideTypeDialog = 8,
}
