// Stand-in for the input library's controller template interfaces.
namespace Rewired {
  public interface IControllerTemplate {
  }

  public interface IControllerTemplateAxis {
  }
}
