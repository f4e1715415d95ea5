namespace ProfiCash.Interfaces.Models
{
  using System.Collections.Generic;

  /// <summary>
  /// The HasItems flags should match whether the matching lists are empty.
  /// </summary>
  public interface IUpdateEntry
  {
    string ContentText { get; set; }

    /// <summary>
    /// Fill Title
    /// </summary>
    string TitleText { get; set; }

    /// <summary>
    /// Fill Problems
    /// </summary>
    string ProblemsTitleText { get; set; }

    /// <summary>
    /// Fill Improvements
    /// </summary>
    string ImprovementsTitleText { get; set; }

    bool ProblemsHasItems { get; set; }

    bool ImprovementsHasItems { get; set; }

    List<string> Problems { get; set; }

    List<string> Improvements { get; set; }
  }
}
