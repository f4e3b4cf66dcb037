/*
 * Names the two measurement systems, Imperial and Metric, as selectable choices.
 */
namespace EcoDriving.Model
{
    public enum UnitType
    {
        Imperial,
        Metric
    }
}
