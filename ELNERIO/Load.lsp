(load "PC_Tools\\PC_Tools_EN.lsp")
