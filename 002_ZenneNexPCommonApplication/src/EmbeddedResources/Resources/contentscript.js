// Content page script (placeholder: the pages work without it).
