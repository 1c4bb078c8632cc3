// Stand-in for DGPlugin, an outside plug-in: an empty type, as TMenuMain only declares a field of
// it and never uses it.
public class DGPlugin {
}
