/*
 * Declares a view contract with readable and writable notes and summary text, plus closing.
 */
namespace Telvimex.LC120.ExperimentEditor
{
  public interface IExperimentPropertiesView
  {
    string Notes { get; set; }
    string Summary { get; set; }
    void Close();
  }
}
