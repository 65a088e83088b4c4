// Placeholder for the text shader: the effect source is absent, and the SlimDX stand-in compiles nothing.
