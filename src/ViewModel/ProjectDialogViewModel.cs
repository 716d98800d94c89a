/*
 * Exposes the project dialog's fields as string properties that read and write straight through to
 * a DeviceModelNG2016 and keep no state of their own. Every setter changes the model at once, so
 * there is no separate commit step: a value is in the model as soon as the binding pushes it.
 */
using iPressNG16.core.DeviceModel;

namespace iPressNG2016.Desktop.ViewModel
{
  /// <summary>
  /// Binds the project dialog's boxes to the model's project data, so what the user types is in the
  /// model when the dialog closes.
  /// </summary>
  public class ProjectDialogViewModel
  {
    private readonly DeviceModelNG2016 _model;

    public ProjectDialogViewModel(DeviceModelNG2016 model)
    {
      this._model = model;
    }

    /// <summary>
    /// The main window passes this name to the project log.
    /// </summary>
    public string Filename
    {
      get { return this._model.ProjectFilename; }
      set { this._model.ProjectFilename = value; }
    }

    /// <summary>
    /// Each property maps to a differently named field of ProjectData: Company to Firma, Originator
    /// to Bediener, Client to Kunde, Project to Projekt, CommentFix to Kommentar and Comment to
    /// Bemerkung.
    /// </summary>
    public string Company
    {
      get { return this._model.ProjectData.Firma; }
      set { this._model.ProjectData.Firma = value; }
    }

    public string Originator
    {
      get { return this._model.ProjectData.Bediener; }
      set { this._model.ProjectData.Bediener = value; }
    }

    public string Client
    {
      get { return this._model.ProjectData.Kunde; }
      set { this._model.ProjectData.Kunde = value; }
    }

    public string Project
    {
      get { return this._model.ProjectData.Projekt; }
      set { this._model.ProjectData.Projekt = value; }
    }

    public string CommentFix
    {
      get { return this._model.ProjectData.Kommentar; }
      set { this._model.ProjectData.Kommentar = value; }
    }

    public string Comment
    {
      get { return this._model.ProjectData.Bemerkung; }
      set { this._model.ProjectData.Bemerkung = value; }
    }
  }
}
